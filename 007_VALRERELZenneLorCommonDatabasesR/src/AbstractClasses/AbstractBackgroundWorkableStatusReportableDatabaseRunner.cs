using System;
using System.ComponentModel;

using VALREREL.ZenneLor.Common.Databases.Runners.Interfaces;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Threading.ProgressStates;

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
    public abstract class AbstractBackgroundWorkableStatusReportableDatabaseRunner
        : AbstractBackgroundWorkableDatabaseRunner, IBackgroundWorkableStatusReportableDatabaseRunner
    {

        public AbstractBackgroundWorkableStatusReportableDatabaseRunner()
        {
        }

        public AbstractBackgroundWorkableStatusReportableDatabaseRunner(BackgroundWorker backgroundWorker)
            : base(backgroundWorker)
        {
        }


        /// <summary>
        /// The incremented value is passed on and stored there. For example, 9 completed becomes
        /// 10.
        /// </summary>
        public virtual void UpdateProcessingStatusNumberCompleted()
        {
            UpdateProcessingStatusNumberCompleted(RecordsCompleted + 1);
        }

        public virtual void UpdateProcessingStatusNumberCompleted(int numberCompleted)
        {
            RecordsCompleted = numberCompleted;

            // Without a worker only the counters change and nothing is reported. With one,
            // ProgressState must already exist.
            if (this.BackgroundWorker != null)
            {
                this.ProgressState.Completed = numberCompleted;
                this.BackgroundWorker.ReportProgress(Convert.ToInt32(this.ProgressState.PercentCompleted), this.ProgressState);
            }
        }

        public virtual void UpdateProcessingStatus(int numberTotal, int numberCompleted)
        {
            UpdateProcessingStatus(numberTotal, numberCompleted, null);
        }

        /// <summary>
        /// This is the only place in this class that creates ProgressState, so with a worker
        /// attached it must run before the other update methods.
        /// </summary>
        public virtual void UpdateProcessingStatus(int numberTotal, int numberCompleted, object[] data)
        {
            RecordsTotal = numberTotal;
            RecordsCompleted = numberCompleted;

            if (this.BackgroundWorker != null)
            {
                if (this.ProgressState == null)
                {
                    this.ProgressState = new PercentCompletableProgressState();
                }
                this.ProgressState.Total = numberTotal;
                this.ProgressState.Completed = numberCompleted;
                // A null data argument leaves the earlier Data in place.
                if (data != null)
                {
                    this.ProgressState.Data = data;
                }
                this.BackgroundWorker.ReportProgress(Convert.ToInt32(this.ProgressState.PercentCompleted), this.ProgressState);
            }
        }

        /// <summary>
        /// Completed is set to RecordsTotal, so the last report shows the job finished even if
        /// fewer records were counted. The total is whatever the last UpdateProcessingStatus call
        /// set.
        /// </summary>
        public virtual void UpdateProcessingStatusFinished()
        {
            if (this.BackgroundWorker != null)
            {
                this.ProgressState.Total = RecordsTotal;
                this.ProgressState.Completed = RecordsTotal;
                this.BackgroundWorker.ReportProgress(Convert.ToInt32(this.ProgressState.PercentCompleted), this.ProgressState);
            }
        }

        /// <summary>
        /// Nothing is traced in this class. e must not be null. Error stays true on ProgressState
        /// for any later report.
        /// </summary>
        public virtual void UpdateProcessingStatusAborted(Exception e)
        {

            if (this.BackgroundWorker != null)
            {
                this.ProgressState.Error = true;
                this.ProgressState.Exception = e;
                this.ProgressState.Message = e.Message;
                this.BackgroundWorker.ReportProgress(Convert.ToInt32(this.ProgressState.PercentCompleted), this.ProgressState);
            }
        }

    }
}
