namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods
{
    /// <summary>
    /// How a candidate matched the input address: every attribute as given (Exact), with some
    /// attributes relaxed (Relaxed), through the soundex of the name (Soundex), or not known.
    /// </summary>
    public enum FeatureMatchTypes
    {
        Unknown,
        Exact,
        Relaxed,
        Soundex,
    }
}
