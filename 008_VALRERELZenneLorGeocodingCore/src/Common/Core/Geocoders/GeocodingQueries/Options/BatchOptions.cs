using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders;

namespace VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options
{
    /// <summary>
    /// The options of a batch geocode over a table: pacing, connection handling, the engine, and
    /// for each group of output fields the columns that receive them.
    /// </summary>
    public class BatchOptions : BaseOptions
    {
        /// <summary>
        /// Milliseconds to wait before each record.
        /// </summary>
        public double Delay { get; set; }
        public string PathToDatabaseDLLs { get; set; }
        public bool ShouldLeaveDatabaseConnectionOpen { get; set; }
        public bool ShouldUseDataReader { get; set; }
        public bool ShouldOrderWorkByIdField { get; set; }
        public ExternalGeocoderType ExternalGeocoderType { get; set; }

        public OutputDatabaseFieldMappings OutputGeocodeFieldMappings { get; set; }
        public OutputDatabaseFieldMappings OutputCensusFieldMappings { get; set; }
        public OutputDatabaseFieldMappings OutputBookKeepingFieldMappings { get; set; }
        public OutputDatabaseFieldMappings OutputReferenceFeatureFieldMappings { get; set; }
        public OutputDatabaseFieldMappings OutputMatchedAddressFieldMappings { get; set; }
        public OutputDatabaseFieldMappings OutputParsedAddressFieldMappings { get; set; }
        public OutputDatabaseFieldMappings OutputInputAddressFieldMappings { get; set; }
    }
}
