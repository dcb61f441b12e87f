using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Census.PointIntersecters;
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Census.Tiger2008.PointIntersecters
{
    /// <summary>
    /// The 2000 census geographies as the TIGER/Line 2008 files carry them: 2000 blocks from the
    /// per-state [ST_tabblock00] tables of the census areas database (the block group is the
    /// block code's first digit), places [ST_place] and county subdivisions [ST_cousub] from the
    /// 2008 state files, MSAs us_msa00, core based statistical areas us_cbsa (memi: 1
    /// metropolitan, 2 micropolitan) and metropolitan divisions us_metdiv from the country files.
    /// </summary>
    public class Census2000PointIntersector : CensusPointIntersector
    {
        public override CensusYear CensusYear { get { return CensusYear.Year2000; } }

        public Census2000PointIntersector(double version, DataProviderType dataProviderType, DatabaseType databaseType, string pointConnectionString, string stateConnectionString, string countryConnectionString)
            : base(version, dataProviderType, databaseType, pointConnectionString, stateConnectionString, countryConnectionString)
        {
        }

        public override List<CensusQuery> BuildQueries(double latitude, double longitude, string state)
        {
            List<CensusQuery> ret = new List<CensusQuery>();
            AddQuery(ret, CensusDatabase.Point, "stateFp00 AS CensusStateFips, countyFp00 AS CensusCountyFips, tractCe00 AS CensusTract, LEFT(blockCe00, 1) AS CensusBlockGroup, blockCe00 AS CensusBlock", StateTable(state, "tabblock00"), latitude, longitude);
            AddAreaQueries(ret, latitude, longitude, state);
            return ret;
        }

        /// <summary>
        /// The place, county subdivision and metropolitan area queries on the 2008 state and
        /// country files, which the 1990 intersector shares.
        /// </summary>
        public static void AddAreaQueries(List<CensusQuery> queries, double latitude, double longitude, string state)
        {
            AddQuery(queries, CensusDatabase.State, "placeFp AS CensusPlaceFips", StateTable(state, "place"), latitude, longitude);
            AddQuery(queries, CensusDatabase.State, "couSubFp AS CensusMcdFips", StateTable(state, "cousub"), latitude, longitude);
            AddQuery(queries, CensusDatabase.Country, "msaFp00 AS CensusMsaFips", "us_msa00", latitude, longitude);
            AddQuery(queries, CensusDatabase.Country, "cbsaFp AS CensusCbsaFips, memi AS CensusCbsaMicro", "us_cbsa", latitude, longitude);
            AddQuery(queries, CensusDatabase.Country, "metDivFp AS CensusMetDivFips", "us_metdiv", latitude, longitude);
        }
    }
}
