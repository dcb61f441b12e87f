using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Geocoding.Core
{
    /// <summary>
    /// Geocodes one query into a result set of geocodes.
    /// </summary>
    public interface IGeocoder
    {
        GeocodeResultSet Geocode(GeocodingQuery geocodingQuery);
    }
}
