using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Maths.NumericStrings;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.MatchScoreResults;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.Interfaces
{
    /// <summary>
    /// Scores a candidate's address against the input address, attribute by attribute.
    /// </summary>
    public interface IMatchScorer
    {
        AttributeWeightingScheme AttributeWeightingScheme { get; set; }
        NumericStringManager NumericStringManager { get; set; }

        MatchScoreResult GetMatchScore(ParameterSet parameterSet, StreetAddress inputAddress, StreetAddress featureAddress, IReferenceFeature referenceFeature, ReferenceSourceQueryResult referenceSourceQueryResult);
    }
}
