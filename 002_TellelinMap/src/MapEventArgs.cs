using System;
using System.Text;

namespace Tellelin.Map
{
    /// <summary>
    /// Event data for the map's server events. Script a handler sets in MapCommand is sent back
    /// to the client as the callback result.
    /// </summary>
    public class MapEventArgs : EventArgs
    {
        private StringBuilder strCmd;
        private GoogleMap gMap;

        public MapEventArgs(GoogleMap map, StringBuilder mapCommand)
        {
            strCmd = mapCommand;
            gMap = map;
        }

        /// <summary>
        /// Appends script to run on the client.
        /// </summary>
        public string MapCommand
        {
            set { strCmd.Append(value); }
        }

        /// <summary>
        /// The map that raised the event.
        /// </summary>
        public GoogleMap Map
        {
            get { return gMap; }
        }
    }

    /// <summary>
    /// Event data carrying a point.
    /// </summary>
    public class CoordinatesEventArgs : MapEventArgs
    {
        private GoogleLatLng gllPoint;

        public CoordinatesEventArgs(GoogleMap map, GoogleLatLng point, StringBuilder mapCommand)
            : base(map, mapCommand)
        {
            gllPoint = point;
        }

        public GoogleLatLng Point
        {
            get { return gllPoint; }
        }
    }

    /// <summary>
    /// Event data of a zoom change: the new bounds and the old and new zoom levels.
    /// </summary>
    public class ZoomEventArgs : MapEventArgs
    {
        private GoogleBounds gbBounds;
        private int intOld;
        private int intNew;

        public ZoomEventArgs(GoogleMap map, GoogleBounds bounds, int oldZoom, int newZoom, StringBuilder mapCommand)
            : base(map, mapCommand)
        {
            gbBounds = bounds;
            intOld = oldZoom;
            intNew = newZoom;
        }

        public GoogleBounds Bounds
        {
            get { return gbBounds; }
        }

        public int OldZoom
        {
            get { return intOld; }
        }

        public int NewZoom
        {
            get { return intNew; }
        }
    }

    /// <summary>
    /// Event data carrying a pixel in the map's container and the point under it.
    /// </summary>
    public class PixelEventArgs : CoordinatesEventArgs
    {
        private GooglePoint gpPixel;

        public PixelEventArgs(GoogleMap map, GooglePoint pixel, GoogleLatLng point, StringBuilder mapCommand)
            : base(map, point, mapCommand)
        {
            gpPixel = pixel;
        }

        public GooglePoint Pixel
        {
            get { return gpPixel; }
        }
    }
}
