namespace VALREREL.ZenneLor.Common.Diagnostics.TraceEvents
{
    /// <summary>
    /// Trace event ids for the stages of a running process; callers pass them to
    /// TraceSource.TraceEvent as (int).
    /// </summary>
    public enum ProcessEvents
    {
        Executing,
        Completing,
        Cancelling,
    }
}
