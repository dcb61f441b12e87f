using System;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.Implementations.EditDistanceScorers.LevenshteinEditDistanceScorers;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers
{
    /// <summary>
    /// Picks the attribute scorer for a kind of scorer and a kind of reference feature: street
    /// segments (Nickle, Census) are scored by address range, the rest by their one address.
    /// </summary>
    public class FeatureMatchScorerManager
    {
        public IMatchScorer GetMatchScorer(FeatureMatchScorerType featureMatchScorerType, FeatureMatchScorerSubType featureMatchScorerSubType, ReferenceFeatureType referenceFeatureType)
        {
            if (featureMatchScorerType == FeatureMatchScorerType.EditDistance && featureMatchScorerSubType == FeatureMatchScorerSubType.LevenshteinEditDistance)
            {
                switch (referenceFeatureType)
                {
                    case ReferenceFeatureType.Nickle:
                    case ReferenceFeatureType.Census:
                        return new LevenshteinEditDistanceNickleScorer();
                    case ReferenceFeatureType.Penny:
                        return new LevenshteinEditDistancePennyScorer();
                }
            }
            throw new Exception("No match scorer for " + featureMatchScorerType + "/" + featureMatchScorerSubType + " and reference feature type " + referenceFeatureType);
        }
    }
}
