namespace VALREREL.ZenneLor.Common.Diagnostics.TraceEvents
{
    /// <summary>
    /// Trace event ids for the end, cancelling and failure of a process; callers pass them to
    /// TraceSource.TraceEvent as (int).
    /// </summary>
    public enum ExceptionEvents
    {
        ExceptionOccurred,
        CancelEvent,
        ProcessComplete
    }
}
