namespace VALREREL.ZenneLor.Common.Databases.Runners.Interfaces
{
    /// <summary>
    /// Marks a background-workable runner that traces through a TraceSource
    /// (AbstractTraceableBackgroundWorkableRunner).
    /// </summary>
    public interface ITraceableBackgroundWorkableRunner : IBackgroundWorkableRunner
    {
    }
}
