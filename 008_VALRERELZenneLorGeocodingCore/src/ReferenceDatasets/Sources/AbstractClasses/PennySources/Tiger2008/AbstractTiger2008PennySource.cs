using System.Data;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatureSets;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses.PennySources.Tiger2008
{
    /// <summary>
    /// Base for the Census 2008 area sources (states, places): each row is one polygon, its name in
    /// the "name" column.
    /// </summary>
    public abstract class AbstractTiger2008PennySource : AbstractSoundexFeatureSource
    {
        protected AbstractTiger2008PennySource(DataProviderType providerType, DatabaseType databaseType, string connectionString)
            : base(providerType, databaseType, connectionString)
        {
        }

        public override ReferenceFeatureSet GetFeaturesFromRawDataRow(ParameterSet parameterSet, StreetAddress address, DataRow dr)
        {
            return GetPolygonFeaturesFromRawDataRow(address, dr, "name");
        }
    }
}
