using System;
using System.Text;

namespace Tellelin.Map
{
    /// <summary>
    /// wrapper class for event arguments.
    /// </summary>
    public class StreetviewPanoramaEventArgs : EventArgs
    {
        private StringBuilder strCmd;
        private GoogleStreetviewPanorama gStreetviewPanorama;

        public string MapCommand
        {
            set
            {
                // Handlers can only append script. The builder is shared with whoever raised the
                // event, and nothing read here ever clears it.
                strCmd.Append(value);
            }
        }

        public GoogleStreetviewPanorama StreetviewPanorama
        {
            get
            {
                return gStreetviewPanorama;
            }
        }

        public StreetviewPanoramaEventArgs(GoogleStreetviewPanorama streetviewPanorama, StringBuilder mapCommand)
        {
            // The caller's builder is kept by reference rather than copied, so appended commands
            // reach the caller's script.
            strCmd = mapCommand;
            gStreetviewPanorama = streetviewPanorama;
        }
    }

    /// <summary>
    /// wrapper class for event arguments.
    /// </summary>
    public class YawEventArgs : StreetviewPanoramaEventArgs
    {
        private double yaw;

        public double Yaw
        {
            get
            {
                return yaw;
            }
        }

        public YawEventArgs(GoogleStreetviewPanorama streetviewPanorama, double yaw, StringBuilder mapCommand)
            : base(streetviewPanorama, mapCommand)
        {
            // The yaw is stored and exposed to handlers through the Yaw property.
            this.yaw = yaw;
        }
    }
}
