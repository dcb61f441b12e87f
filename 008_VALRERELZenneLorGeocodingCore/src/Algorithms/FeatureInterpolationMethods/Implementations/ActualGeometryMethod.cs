using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations
{
    /// <summary>
    /// A point method that gives the feature's actual geometry: its point, or the centroid of its shape.
    /// </summary>
    public class ActualGeometryMethod : PointMethod
    {
        public ActualGeometryMethod(IFeatureSource featureSource)
            : base(featureSource)
        {
            Name = "METHOD_ACTUAL_GEOMETRY";
            Method = 31;
            InterpolationType = InterpolationType.ActualGeometry;
            InterpolationSubType = InterpolationSubType.ActualGeometryPoint;
        }
    }
}
