namespace VALREREL.ZenneLor.Common.Databases.Runners.Interfaces
{
    /// <summary>
    /// Marks the runner a web session keeps per job in AbstractWebBatchDatabaseRunnerCollection
    /// (AbstractTraceableBackgroundWorkableWebStatusReportableDatabaseRunner).
    /// </summary>
    public interface ITraceableBackgroundWorkableWebStatusReportableDatabaseRunner : ITraceableBackgroundWorkableStatusReportableDatabaseRunner
    {
    }
}
