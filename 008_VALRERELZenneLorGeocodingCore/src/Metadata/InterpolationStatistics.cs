/*
 * Holds two numeric interpolation values, ParcelsOnBlock and DropbackValue, both zeroed by the
 * constructor and exposed through plain get/set properties with no checks.
 */
using System.Text;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;

namespace VALREREL.ZenneLor.Geocoding.Core.Metadata
{
    public class InterpolationStatistics
    {
        private double _ParcelsOnBlock;
        public double ParcelsOnBlock
        {
            get { return _ParcelsOnBlock; }
            set { _ParcelsOnBlock = value; }
        }

        private double _DropbackValue;
        public double DropbackValue
        {
            get { return _DropbackValue; }
            set { _DropbackValue = value; }
        }

        public InterpolationStatistics()
        {
            ParcelsOnBlock = 0;
            DropbackValue = 0;
        }

        /// <summary>
        /// The result is only the runtime type name plus a line break; neither property value
        /// appears in it.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(GetType().Name);
            return sb.ToString();
        }
    }
}
