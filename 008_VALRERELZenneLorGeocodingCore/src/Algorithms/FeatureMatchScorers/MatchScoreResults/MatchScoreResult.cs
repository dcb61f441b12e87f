using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Addresses;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.MatchScoreResults
{
    /// <summary>
    /// A candidate's match score (100 less every attribute's penalty, never below zero) and the
    /// penalties that make it up.
    /// </summary>
    public class MatchScoreResult
    {
        public List<MatchScorePenaltyResult> MatchScorePenaltyResults { get; set; }

        public double MatchScore
        {
            get
            {
                double ret = 100;
                foreach (MatchScorePenaltyResult penaltyResult in MatchScorePenaltyResults)
                {
                    ret -= penaltyResult.PenaltyValue;
                }
                return Math.Max(0, ret);
            }
        }

        public MatchScoreResult()
        {
            MatchScorePenaltyResults = new List<MatchScorePenaltyResult>();
        }

        /// <summary>
        /// The penalty of one attribute; an attribute not scored gives a penalty of zero.
        /// </summary>
        public MatchScorePenaltyResult GetMatchScorePenaltyResult(AddressComponents addressComponent)
        {
            foreach (MatchScorePenaltyResult penaltyResult in MatchScorePenaltyResults)
            {
                if (penaltyResult.AddressComponent == addressComponent)
                {
                    return penaltyResult;
                }
            }
            return new MatchScorePenaltyResult(addressComponent, 0);
        }
    }
}
