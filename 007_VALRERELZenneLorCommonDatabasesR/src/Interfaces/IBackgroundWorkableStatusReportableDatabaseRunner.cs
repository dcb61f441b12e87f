namespace VALREREL.ZenneLor.Common.Databases.Runners.Interfaces
{
    /// <summary>
    /// Marks a background-workable database runner that reports its progress
    /// (AbstractBackgroundWorkableStatusReportableDatabaseRunner).
    /// </summary>
    public interface IBackgroundWorkableStatusReportableDatabaseRunner : IBackgroundWorkableRunner
    {
    }
}
