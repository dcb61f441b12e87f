using System;
using System.Diagnostics;

namespace VALREREL.ZenneLor.Common.Diagnostics.TraceEvents
{
    /// <summary>
    /// One event to trace: its type and id, the message, the exception it reports (if any) and
    /// when the work it reports on started.
    /// </summary>
    public class TraceEvent
    {
        public TraceEventType TraceEventType { get; set; }
        public int Id { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
        public string StartTimestamp { get; set; }
        public TraceEventCache TraceEventCache { get; set; }

        public TraceEvent(TraceEventType traceEventType, int id, string message, Exception exception, string startTimestamp, TraceEventCache traceEventCache)
        {
            TraceEventType = traceEventType;
            Id = id;
            Message = message;
            Exception = exception;
            StartTimestamp = startTimestamp;
            TraceEventCache = traceEventCache;
        }
    }

    /// <summary>
    /// Traces a TraceEvent through a TraceSource.
    /// </summary>
    public static class TraceSourceExtensions
    {
        /// <summary>
        /// Writes the event's start time and message under the event's type and id.
        /// </summary>
        public static void TraceEvent(this TraceSource traceSource, TraceEvent traceEvent)
        {
            traceSource.TraceEvent(traceEvent.TraceEventType, traceEvent.Id, " {0} - {1}", traceEvent.StartTimestamp, traceEvent.Message);
        }
    }
}
