namespace VALREREL.ZenneLor.Common.Databases.Runners.Interfaces
{
    /// <summary>
    /// Marks a traceable, background-workable database runner that reports its progress
    /// (AbstractTraceableBackgroundWorkableStatusReportableDatabaseRunner).
    /// </summary>
    public interface ITraceableBackgroundWorkableStatusReportableDatabaseRunner : ITraceableBackgroundWorkableRunner
    {
    }
}
