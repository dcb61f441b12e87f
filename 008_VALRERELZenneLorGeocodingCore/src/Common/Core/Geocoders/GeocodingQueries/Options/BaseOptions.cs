using VALREREL.ZenneLor.Common.Databases.Runners.Options;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;

namespace VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options
{
    /// <summary>
    /// What a geocode is asked with besides the address: the configuration, the version of the
    /// rules, and which extra outputs to compute. It derives from the batch database options so a
    /// batch runner's options serve as the options of each record's query.
    /// </summary>
    public class BaseOptions : BatchDatabaseOptions
    {
        public GeocoderConfiguration GeocoderConfiguration { get; set; }
        public double Version { get; set; }

        /// <summary>
        /// Look up the census geographies of each geocode (needs the configuration's census
        /// point intersector).
        /// </summary>
        public bool ShouldOutputCensusFields { get; set; }
        public bool ShouldOutputReferenceFeatureGeometry { get; set; }
        public bool ShouldNotStoreTransactionDetails { get; set; }
    }
}
