namespace VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults
{
    /// <summary>
    /// How the output geocode was chosen among several.
    /// </summary>
    public enum FeatureMatchingSelectionMethod
    {
        Unknown,
        FeatureClassBased,
    }
}
