namespace VALREREL.ZenneLor.Common.Metadata.Statistics
{
    /// <summary>
    /// Counts of the database operations a source has made.
    /// </summary>
    public interface IDatabaseStatistics
    {
        int Reads { get; }
        int Writes { get; }
        int Updates { get; }
        int Deletes { get; }
    }
}
