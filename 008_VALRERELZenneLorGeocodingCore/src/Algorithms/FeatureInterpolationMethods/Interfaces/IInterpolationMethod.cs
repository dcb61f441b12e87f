using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Interfaces
{
    /// <summary>
    /// Makes the output point of a matched feature.
    /// </summary>
    public interface IInterpolationMethod
    {
        IFeatureSource FeatureSource { get; set; }
        string Name { get; set; }
        int Method { get; set; }
        InterpolationType InterpolationType { get; set; }
        InterpolationSubType InterpolationSubType { get; set; }

        FeatureInterpolationResult Interpolate(MatchedFeature matchedFeature);
    }
}
