using VALREREL.ZenneLor.Common.Geographics.Units;

namespace VALREREL.ZenneLor.Geocoding.Core.OutputData
{
    /// <summary>
    /// How far from the true location a geocode may be: a radius in the given unit; negative
    /// when not known.
    /// </summary>
    public class GeocodedError
    {
        public double ErrorBounds { get; set; }
        public LinearUnitTypes ErrorBoundsUnit { get; set; }

        public GeocodedError()
        {
            ErrorBounds = -1;
            ErrorBoundsUnit = LinearUnitTypes.Meters;
        }
    }
}
