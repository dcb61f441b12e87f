namespace VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults
{
    /// <summary>
    /// How feature matching ended for a source: one best candidate (Success), several equal
    /// ones of which the first was taken (BrokenTie), candidates all below the minimum score, no
    /// candidate at all, or a failure.
    /// </summary>
    public enum FeatureMatchingResultType
    {
        Unknown,
        Success,
        BrokenTie,
        LessThanMinimumScore,
        Unmatchable,
        ExceptionOccurred,
    }

    /// <summary>
    /// How a tie between equal top candidates is broken.
    /// </summary>
    public enum TieHandlingStrategyType
    {
        Unknown,
        FlipACoin,
    }
}
