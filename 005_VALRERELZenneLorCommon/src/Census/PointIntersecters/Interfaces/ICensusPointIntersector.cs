using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Census.OutputData.CensusRecords;

namespace VALREREL.ZenneLor.Common.Census.PointIntersecters.Interfaces
{
    /// <summary>
    /// Finds the census geographies a point lies in.
    /// </summary>
    public interface ICensusPointIntersector
    {
        CensusYear CensusYear { get; }

        /// <summary>
        /// The records of the point (decimal degrees) in the given state (its postal
        /// abbreviation, which names the per-state tables).
        /// </summary>
        List<CensusOutputRecord> GetCensusRecords(double latitude, double longitude, string state);
    }
}
