using System;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.MatchScoreResults;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.Implementations.EditDistanceScorers.LevenshteinEditDistanceScorers
{
    /// <summary>
    /// Scores street segments: the house number costs the number weight when it lies outside the
    /// segment's address range (either direction), and the parity weight when it is on the other
    /// side of the street than the range's numbers.
    /// </summary>
    public class LevenshteinEditDistanceNickleScorer : AbstractLevenshteinEditDistanceScorer
    {
        public LevenshteinEditDistanceNickleScorer()
        {
        }

        public LevenshteinEditDistanceNickleScorer(AttributeWeightingScheme attributeWeightingScheme)
            : base(attributeWeightingScheme)
        {
        }

        protected override MatchScoreNumberPenaltyResult GetNumberPenalty(StreetAddress inputAddress, StreetAddress featureAddress, IReferenceFeature referenceFeature)
        {
            double rangeWeight = AttributeWeightingScheme.ProportionalWeightNumber * 100.0;
            double parityWeight = AttributeWeightingScheme.ProportionalWeightNumberParity * 100.0;

            AddressRange range = null;
            NickleStreet street = referenceFeature != null ? referenceFeature.StreetAddressableGeographicFeature as NickleStreet : null;
            if (street != null)
            {
                range = street.AddressRangeMajor;
            }

            int number, from, to;
            bool hasNumber = Int32.TryParse(Normalize(inputAddress.Number), out number);
            if (range == null || !Int32.TryParse(Normalize(range.FromAddress), out from) || !Int32.TryParse(Normalize(range.ToAddress), out to))
            {
                // No range to place the number in.
                return new MatchScoreNumberPenaltyResult(hasNumber ? rangeWeight : 0, 0);
            }
            if (!hasNumber)
            {
                return new MatchScoreNumberPenaltyResult(rangeWeight, parityWeight);
            }

            double rangePenalty = number >= Math.Min(from, to) && number <= Math.Max(from, to) ? 0 : rangeWeight;
            double parityPenalty = (from % 2 == to % 2) && (number % 2 != from % 2) ? parityWeight : 0;
            return new MatchScoreNumberPenaltyResult(rangePenalty, parityPenalty);
        }
    }
}
