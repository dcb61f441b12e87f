namespace VALREREL.ZenneLor.Common.Databases.Runners.Interfaces
{
    /// <summary>
    /// Marks a database runner that traces through a TraceSource (AbstractTraceableDatabaseRunner).
    /// </summary>
    public interface ITraceableDatabaseRunner
    {
    }
}
