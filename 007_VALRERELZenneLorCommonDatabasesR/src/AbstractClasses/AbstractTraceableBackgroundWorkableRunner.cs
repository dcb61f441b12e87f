/*
 * Adds an optional TraceSource to the background-worker runner so that cancellation can be logged.
 * The constructors set the worker, the trace source, both or neither, and a null trace source
 * turns tracing off.
 */
using System.ComponentModel;
using System.Diagnostics;

using VALREREL.ZenneLor.Common.Databases.Runners.Interfaces;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;


namespace VALREREL.ZenneLor.Common.Databases.Runners.AbstractClasses
{
    public abstract class AbstractTraceableBackgroundWorkableRunner
          : AbstractBackgroundWorkableRunner, ITraceableBackgroundWorkableRunner
    {

        private TraceSource _TraceSource = null;
        public TraceSource TraceSource { get { return _TraceSource; } set { _TraceSource = value; } }

       public AbstractTraceableBackgroundWorkableRunner()
           : base()
        {
        }


        public AbstractTraceableBackgroundWorkableRunner(TraceSource traceSource)
        {
            this.TraceSource = traceSource;
        }

        public AbstractTraceableBackgroundWorkableRunner(BackgroundWorker backgroundWorker)
            : base(backgroundWorker)
        {
        }

        public AbstractTraceableBackgroundWorkableRunner(BackgroundWorker backgroundWorker, TraceSource traceSource)
            : base(backgroundWorker)
        {
            this.TraceSource = traceSource;
        }

        public void SignalCancelled()
        {
            // The base call comes first so the cancel flag is set before the Information event is
            // written; the event is skipped when no TraceSource is set.
            base.SignalCancelled();
            if (this.TraceSource != null)
            {
                this.TraceSource.TraceEvent(TraceEventType.Information, (int)ExceptionEvents.CancelEvent, "Cancelling");
            }
        }
    }
}
