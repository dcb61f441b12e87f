using System;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Geocoding.Core
{
    /// <summary>
    /// Base of the geocoders: the configuration they were built from, and the timing and naming
    /// of every result set around the subclass's own work.
    /// </summary>
    public abstract class AbstractGeocoder : IGeocoder
    {
        public GeocoderConfiguration GeocoderConfiguration { get; set; }
        public string Name { get; set; }

        protected AbstractGeocoder(GeocoderConfiguration geocoderConfiguration)
        {
            GeocoderConfiguration = geocoderConfiguration;
            Name = GetType().Name;
        }

        /// <summary>
        /// The geocodes of the query, named after this geocoder and timed.
        /// </summary>
        public GeocodeResultSet Geocode(GeocodingQuery geocodingQuery)
        {
            DateTime start = DateTime.Now;
            GeocodeResultSet ret = GeocodeQuery(geocodingQuery);
            ret.GeocoderName = Name;
            ret.TimeTaken = DateTime.Now - start;
            return ret;
        }

        protected abstract GeocodeResultSet GeocodeQuery(GeocodingQuery geocodingQuery);
    }
}
