namespace VALREREL.ZenneLor.Common.Metadata.Statistics
{
    /// <summary>
    /// Counts of cache lookups that found or missed their entry.
    /// </summary>
    public interface ICacheStatistics
    {
        int Hits { get; }
        int Misses { get; }
    }
}
