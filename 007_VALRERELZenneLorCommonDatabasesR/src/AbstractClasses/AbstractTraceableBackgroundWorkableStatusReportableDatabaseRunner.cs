/*
 * Adds progress reporting and tracing to the traceable background-worker database runner. Each
 * update stores counts in RecordsTotal and RecordsCompleted. When a BackgroundWorker is attached,
 * it also copies them into the shared ProgressState and calls ReportProgress with the percentage
 * and that same state object, so the parent thread receives live updates. The finish, abort and
 * exception updates also write a TraceSource event when one is set. UpdateProcessingStatus with a
 * total should be called first, because it is the only method here that creates ProgressState.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;

using VALREREL.ZenneLor.Common.Databases.Runners.Interfaces;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Threading.ProgressStates;
using VALREREL.ZenneLor.Common.Exceptions.ProcessExceptionModules;

namespace VALREREL.ZenneLor.Common.Databases.Runners.AbstractClasses
{
    /// <summary>
    /// This class defines a multi-threadable, Status reportable, database runner. It can work
    /// with a background thread (inside a management worker thread)
    /// to return realtime messages back to the parent thread
    /// 
    /// NOTE: The Runner object must be created ahead of time 
    /// (before the current thread is started) - this way we can 
    /// retain a hook on it which enables control of it and the 
    /// ability to get status updates.
    /// </summary>
    public abstract class AbstractTraceableBackgroundWorkableStatusReportableDatabaseRunner
        : AbstractTraceableBackgroundWorkableDatabaseRunner, ITraceableBackgroundWorkableStatusReportableDatabaseRunner
    {

        public AbstractTraceableBackgroundWorkableStatusReportableDatabaseRunner()
        {
        }

        public AbstractTraceableBackgroundWorkableStatusReportableDatabaseRunner(TraceSource traceSource)
            : base(traceSource)
        {
        }

        public AbstractTraceableBackgroundWorkableStatusReportableDatabaseRunner(BackgroundWorker backgroundWorker)
            : base(backgroundWorker)
        {
          
        }

        public AbstractTraceableBackgroundWorkableStatusReportableDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource)
            : base(backgroundWorker, traceSource)
        {
            
        }

       public virtual void UpdateProcessingStatusNumberCompleted()
        {
            // The prefix increment updates RecordsCompleted before the call, so with 4 records
            // done the overload receives 5 and stores 5 again.
            UpdateProcessingStatusNumberCompleted(++RecordsCompleted);
        }

        public virtual void UpdateProcessingStatusNumberCompleted(int numberCompleted)
        {
            // Passing null data leaves any earlier ProgressState.Data in place.
            UpdateProcessingStatusNumberCompleted(numberCompleted, null);
        }

        public virtual void UpdateProcessingStatusNumberCompleted(int numberCompleted, object[] data)
        {
             RecordsCompleted = numberCompleted;
           
            if (this.BackgroundWorker != null)
            {
                // Assumes ProgressState already exists, normally created by an earlier
                // UpdateProcessingStatus call. Total is not touched here, so the percentage uses
                // the last total that was reported.
                this.ProgressState.Completed = numberCompleted;
                if (data != null)
                {
                    this.ProgressState.Data = data;
                }
                this.BackgroundWorker.ReportProgress(Convert.ToInt32(this.ProgressState.PercentCompleted), this.ProgressState);
            }
        }

        public virtual void UpdateProcessingStatus(int numberTotal, int numberCompleted)
        {
            UpdateProcessingStatus(numberTotal, numberCompleted, null);
        }

        public virtual void UpdateProcessingStatus(int numberTotal, int numberCompleted, object[] data)
        {
            RecordsTotal = numberTotal;
            RecordsCompleted = numberCompleted;

            if (this.BackgroundWorker != null)
            {
                // Creates the shared progress object on the first report. Later calls reuse and
                // change the same instance, which is the object handed to ReportProgress.
                if (this.ProgressState == null)
                {
                    this.ProgressState = new PercentCompletableProgressState();
                }
                this.ProgressState.Total = numberTotal;
                this.ProgressState.Completed = numberCompleted;
                if (data != null)
                {
                    this.ProgressState.Data = data;
                }
                // ReportProgress throws InvalidOperationException unless the worker's
                // WorkerReportsProgress is true.
                this.BackgroundWorker.ReportProgress(Convert.ToInt32(this.ProgressState.PercentCompleted), this.ProgressState);
            }
        }

        public virtual void UpdateProcessingStatusFinished()
        {
            
            if (this.BackgroundWorker != null)
            {
                // Completed is set to RecordsTotal rather than RecordsCompleted, so the final
                // report shows the full total. For example, a total of 200 with 180 counted still
                // reports 200 of 200.
                this.ProgressState.Total = RecordsTotal;
                this.ProgressState.Completed = RecordsTotal;
                this.BackgroundWorker.ReportProgress(Convert.ToInt32(this.ProgressState.PercentCompleted), this.ProgressState);
            }

            if (this.TraceSource != null)
            {
                // Written after the progress report, with an event id but no message text.
                this.TraceSource.TraceEvent(TraceEventType.Information, (int)ExceptionEvents.ProcessComplete);
            }
        }

        public virtual void UpdateProcessingStatusAborted(Exception e)
        {
            // Traced before the progress report so the error is logged even without a worker.
            // e.Message is read, so e must not be null.
            if (this.TraceSource != null)
            {
                this.TraceSource.TraceEvent(TraceEventType.Error, (int)ExceptionEvents.ExceptionOccurred, e.Message);
            }

            if (this.BackgroundWorker != null)
            {
                this.ProgressState.Error = true;
                this.ProgressState.Exception = e;
                this.ProgressState.Message = e.Message;
                this.BackgroundWorker.ReportProgress(Convert.ToInt32(this.ProgressState.PercentCompleted), this.ProgressState);
            }
        }

        public virtual void UpdateProcessingStatusExceptionOccurred(ProcessExceptionModule processExceptionModule)
        {
            if (this.TraceSource != null)
            {
                this.TraceSource.TraceEvent(TraceEventType.Error, (int)ExceptionEvents.ExceptionOccurred, processExceptionModule.ExceptionMessage);
            }

            if (this.BackgroundWorker != null)
            {
                // Copies the module's exception, message, fatality and occurrence types and error
                // counts into the progress state, so the receiver gets them together with the
                // percentage.
                this.ProgressState.Error = true;
                this.ProgressState.Exception = processExceptionModule.Exception;
                this.ProgressState.Message = processExceptionModule.ExceptionMessage;
                this.ProgressState.ExceptionFatalityType = processExceptionModule.ExceptionFatalityType;
                this.ProgressState.ExceptionOccuranceType = processExceptionModule.ExceptionOccuranceType;
                this.ProgressState.NumberOfErrors = processExceptionModule.NumberOfErrors;
                this.ProgressState.NumberOfRepeatedErrors = processExceptionModule.NumberOfRepeatedErrors;

                this.BackgroundWorker.ReportProgress(Convert.ToInt32(this.ProgressState.PercentCompleted), this.ProgressState);
            }
        }
    }
}
