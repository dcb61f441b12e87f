namespace VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults
{
    /// <summary>
    /// How an output point is made from a matched feature.
    /// </summary>
    public enum InterpolationType
    {
        NotAttempted,
        LinearInterpolation,
        ArealInterpolation,
        ActualGeometry,
    }

    /// <summary>
    /// The variant of the interpolation type.
    /// </summary>
    public enum InterpolationSubType
    {
        NotAttempted,
        LinearInterpolationAddressRange,
        ArealInterpolationGeometricCentroid,
        ArealInterpolationParcelCentroid,
        ActualGeometryPoint,
    }

    /// <summary>
    /// Whether interpolation gave a point.
    /// </summary>
    public enum FeatureInterpolationResultType
    {
        Unknown,
        Success,
        Failure,
    }
}
