using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Census.PointIntersecters;
using VALREREL.ZenneLor.Common.Census.Tiger2008.PointIntersecters;
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Census.Tiger1990.PointIntersecters
{
    /// <summary>
    /// The 1990 census tracts from the per-state [ST_tract90] tables of the 1990 tracts database
    /// (no blocks or block groups), with the place, county subdivision and metropolitan areas of
    /// the 2008 state and country files, as the 2000 intersector reads them.
    /// </summary>
    public class Census1990PointIntersector : CensusPointIntersector
    {
        public override CensusYear CensusYear { get { return CensusYear.Year1990; } }

        public Census1990PointIntersector(double version, DataProviderType dataProviderType, DatabaseType databaseType, string tractConnectionString, string stateConnectionString, string countryConnectionString)
            : base(version, dataProviderType, databaseType, tractConnectionString, stateConnectionString, countryConnectionString)
        {
        }

        public override List<CensusQuery> BuildQueries(double latitude, double longitude, string state)
        {
            List<CensusQuery> ret = new List<CensusQuery>();
            AddQuery(ret, CensusDatabase.Point, "stateFp90 AS CensusStateFips, countyFp90 AS CensusCountyFips, tractCe90 AS CensusTract", StateTable(state, "tract90"), latitude, longitude);
            Census2000PointIntersector.AddAreaQueries(ret, latitude, longitude, state);
            return ret;
        }
    }
}
