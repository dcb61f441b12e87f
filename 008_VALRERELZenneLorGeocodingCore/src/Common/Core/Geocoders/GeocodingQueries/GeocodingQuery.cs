using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;

namespace VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries
{
    /// <summary>
    /// One address to geocode and the options it is geocoded with.
    /// </summary>
    public class GeocodingQuery
    {
        public StreetAddress StreetAddress { get; set; }
        public BaseOptions BaseOptions { get; set; }

        public GeocodingQuery(StreetAddress streetAddress, BaseOptions baseOptions)
        {
            StreetAddress = streetAddress;
            BaseOptions = baseOptions;
        }
    }
}
