namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers
{
    /// <summary>
    /// The family of attribute scorer.
    /// </summary>
    public enum FeatureMatchScorerType
    {
        Unknown,
        EditDistance,
    }

    /// <summary>
    /// The scorer within its family.
    /// </summary>
    public enum FeatureMatchScorerSubType
    {
        Unknown,
        LevenshteinEditDistance,
    }
}
