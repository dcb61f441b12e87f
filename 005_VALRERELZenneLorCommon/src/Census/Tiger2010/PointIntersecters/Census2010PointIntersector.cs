using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Census.PointIntersecters;
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Census.Tiger2010.PointIntersecters
{
    /// <summary>
    /// The 2010 census geographies: blocks from the per-state [ST_tabblock10] tables (the block
    /// group is the block code's first digit), places [ST_place10] and county subdivisions
    /// [ST_cousub10] from the state files, core based statistical areas us_cbsa10 (memi10: 1
    /// metropolitan, 2 micropolitan) and metropolitan divisions us_metdiv10 from the country files.
    /// 2010 has no MSAs.
    /// </summary>
    public class Census2010PointIntersector : CensusPointIntersector
    {
        public override CensusYear CensusYear { get { return CensusYear.Year2010; } }

        public Census2010PointIntersector(double version, DataProviderType dataProviderType, DatabaseType databaseType, string blockConnectionString, string stateConnectionString, string countryConnectionString)
            : base(version, dataProviderType, databaseType, blockConnectionString, stateConnectionString, countryConnectionString)
        {
        }

        public override List<CensusQuery> BuildQueries(double latitude, double longitude, string state)
        {
            List<CensusQuery> ret = new List<CensusQuery>();
            AddQuery(ret, CensusDatabase.Point, "stateFp10 AS CensusStateFips, countyFp10 AS CensusCountyFips, tractCe10 AS CensusTract, LEFT(blockCe10, 1) AS CensusBlockGroup, blockCe10 AS CensusBlock", StateTable(state, "tabblock10"), latitude, longitude);
            AddQuery(ret, CensusDatabase.State, "placeFp10 AS CensusPlaceFips", StateTable(state, "place10"), latitude, longitude);
            AddQuery(ret, CensusDatabase.State, "couSubFp10 AS CensusMcdFips", StateTable(state, "cousub10"), latitude, longitude);
            AddQuery(ret, CensusDatabase.Country, "cbsaFp10 AS CensusCbsaFips, memi10 AS CensusCbsaMicro", "us_cbsa10", latitude, longitude);
            AddQuery(ret, CensusDatabase.Country, "metDivFp10 AS CensusMetDivFips", "us_metdiv10", latitude, longitude);
            return ret;
        }
    }
}
