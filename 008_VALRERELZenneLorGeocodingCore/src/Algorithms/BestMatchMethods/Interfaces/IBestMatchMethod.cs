using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.BestMatchMethods.Interfaces
{
    /// <summary>
    /// Picks the output geocode of a result set.
    /// </summary>
    public interface IBestMatchMethod
    {
        Geocode GetBestMatch(GeocodeResultSet geocodeResultSet);
    }
}
