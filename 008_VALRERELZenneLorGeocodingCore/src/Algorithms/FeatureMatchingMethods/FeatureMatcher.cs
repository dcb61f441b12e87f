namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods
{
    /// <summary>
    /// Names of the feature match types for logs and output.
    /// </summary>
    public class FeatureMatcher
    {
        public static string GetFeatureMatchTypeName(FeatureMatchTypes featureMatchType)
        {
            return featureMatchType.ToString();
        }
    }
}
