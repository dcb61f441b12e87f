using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Maths.NumericStrings;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.MatchScoreResults;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers
{
    /// <summary>
    /// Scores candidates with a given attribute scorer under this scorer's weights: each
    /// attribute that does not match takes its weight off 100.
    /// </summary>
    public class MatchUnmatchScorer
    {
        public AttributeWeightingScheme AttributeWeightingScheme { get; set; }
        public NumericStringManager NumericStringManager { get; set; }

        public MatchUnmatchScorer(AttributeWeightingScheme attributeWeightingScheme)
        {
            AttributeWeightingScheme = attributeWeightingScheme;
        }

        public MatchScoreResult GetMatchScore(ParameterSet parameterSet, StreetAddress inputAddress, StreetAddress featureAddress, IReferenceFeature referenceFeature, ReferenceSourceQueryResult referenceSourceQueryResult, IMatchScorer matchScorer)
        {
            matchScorer.AttributeWeightingScheme = AttributeWeightingScheme;
            if (NumericStringManager != null)
            {
                matchScorer.NumericStringManager = NumericStringManager;
            }
            return matchScorer.GetMatchScore(parameterSet, inputAddress, featureAddress, referenceFeature, referenceSourceQueryResult);
        }
    }
}
