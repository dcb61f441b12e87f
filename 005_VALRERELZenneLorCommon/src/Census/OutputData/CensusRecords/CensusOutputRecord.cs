using System;

namespace VALREREL.ZenneLor.Common.Census.OutputData.CensusRecords
{
    /// <summary>
    /// The census geographies of one point in one census year: state, county, tract, block group
    /// and block, and the place, minor civil division and metropolitan areas it lies in. Codes are
    /// kept as the census writes them (with their leading zeros); a geography the point is not in,
    /// or that the year does not have, stays null.
    /// </summary>
    [Serializable]
    public class CensusOutputRecord
    {
        public CensusYear CensusYear { get; set; }

        /// <summary>
        /// Milliseconds the lookup took.
        /// </summary>
        public double CensusTimeTaken { get; set; }

        public string CensusStateFips { get; set; }
        public string CensusCountyFips { get; set; }
        public string CensusTract { get; set; }
        public string CensusBlockGroup { get; set; }
        public string CensusBlock { get; set; }
        public string CensusPlaceFips { get; set; }
        public string CensusMcdFips { get; set; }
        public string CensusMsaFips { get; set; }
        public string CensusMetDivFips { get; set; }
        public string CensusCbsaFips { get; set; }
        public string CensusCbsaMicro { get; set; }
    }
}
