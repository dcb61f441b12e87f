/*
 * Base for runners that run inside a BackgroundWorker's DoWork handler. Run(e) stores the event
 * args, runs the inherited Run(), then sets e.Result to true on success or to the caught
 * exception, so the completion handler must check which type it received. ShouldStop combines an
 * internal stop flag with the worker's cancellation request.
 */
using System;
using System.ComponentModel;

using VALREREL.ZenneLor.Common.Databases.Runners.Interfaces;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Threading.ProgressStates;

namespace VALREREL.ZenneLor.Common.Databases.Runners.AbstractClasses
{
    public abstract class AbstractBackgroundWorkableRunner
          : AbstractRunner, IBackgroundWorkableRunner
    {

        public bool ShouldStop
        {
            get
            {
                bool ss = this.ShouldStopFlag;
                if (this.BackgroundWorker != null)
                {
                    // Cancellation counts only when a worker is attached; without one, only
                    // ShouldStopFlag decides.
                    ss = ss || this.BackgroundWorker.CancellationPending;
                }
                return ss;
            }
        }


        public BackgroundWorker BackgroundWorker { get; set; }
        public DoWorkEventArgs DoWorkEventArgs { get; set; }
        public PercentCompletableProgressState ProgressState { get; set; }

        public AbstractBackgroundWorkableRunner()
        {
        }

        public AbstractBackgroundWorkableRunner(BackgroundWorker backgroundWorker)
        {
            this.BackgroundWorker = backgroundWorker;
        }

        public void Run(DoWorkEventArgs e)
        {
            this.DoWorkEventArgs = e;
            Run();
            if (!this.ExceptionOccurred)
            {
                e.Result = true;
            }
            else
            {
                e.Result = this.Exception;
            }
        }

        public void SignalCancelled()
        {
            if (this.BackgroundWorker != null)
            {
                // Requires Run(e) to have stored DoWorkEventArgs first; setting Cancel makes the
                // worker's completion report the run as cancelled.
                this.DoWorkEventArgs.Cancel = true;
            }
        }
    }
}
