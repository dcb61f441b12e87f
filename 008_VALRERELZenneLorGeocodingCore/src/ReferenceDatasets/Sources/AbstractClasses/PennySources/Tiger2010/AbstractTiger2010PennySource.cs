using System.Data;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatureSets;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses.PennySources.Tiger2010
{
    /// <summary>
    /// Base for the Census 2010 area sources (states, places): each row is one polygon, its name in
    /// the "name10" column.
    /// </summary>
    public abstract class AbstractTiger2010PennySource : AbstractSoundexFeatureSource
    {
        protected AbstractTiger2010PennySource(DataProviderType providerType, DatabaseType databaseType, string connectionString)
            : base(providerType, databaseType, connectionString)
        {
        }

        public override ReferenceFeatureSet GetFeaturesFromRawDataRow(ParameterSet parameterSet, StreetAddress address, DataRow dr)
        {
            return GetPolygonFeaturesFromRawDataRow(address, dr, "name10");
        }
    }
}
