using System;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.MatchScoreResults;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.Implementations.EditDistanceScorers.LevenshteinEditDistanceScorers
{
    /// <summary>
    /// Scores features with one address (parcels, points, areas): the house number is compared
    /// by edit distance like the other attributes, and costs the parity weight when one number is
    /// even and the other odd.
    /// </summary>
    public class LevenshteinEditDistancePennyScorer : AbstractLevenshteinEditDistanceScorer
    {
        public LevenshteinEditDistancePennyScorer()
        {
        }

        public LevenshteinEditDistancePennyScorer(AttributeWeightingScheme attributeWeightingScheme)
            : base(attributeWeightingScheme)
        {
        }

        protected override MatchScoreNumberPenaltyResult GetNumberPenalty(StreetAddress inputAddress, StreetAddress featureAddress, IReferenceFeature referenceFeature)
        {
            double rangePenalty = Penalty(inputAddress.Number, featureAddress.Number, AttributeWeightingScheme.ProportionalWeightNumber);
            int a, b;
            double parityPenalty = Int32.TryParse(Normalize(inputAddress.Number), out a) && Int32.TryParse(Normalize(featureAddress.Number), out b) && a % 2 != b % 2
                ? AttributeWeightingScheme.ProportionalWeightNumberParity * 100.0 : 0;
            return new MatchScoreNumberPenaltyResult(rangePenalty, parityPenalty);
        }
    }
}
