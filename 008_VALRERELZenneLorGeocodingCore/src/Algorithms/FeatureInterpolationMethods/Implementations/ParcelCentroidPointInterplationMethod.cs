using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations
{
    /// <summary>
    /// A point method that gives the centroid point of the matched parcel.
    /// </summary>
    public class ParcelCentroidPointInterplationMethod : PointMethod
    {
        public ParcelCentroidPointInterplationMethod(IFeatureSource featureSource)
            : base(featureSource)
        {
            Name = "METHOD_PARCEL_CENTROID";
            Method = 22;
            InterpolationType = InterpolationType.ArealInterpolation;
            InterpolationSubType = InterpolationSubType.ArealInterpolationParcelCentroid;
        }
    }
}
