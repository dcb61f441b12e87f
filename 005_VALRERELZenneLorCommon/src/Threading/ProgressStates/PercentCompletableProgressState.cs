using System;

using VALREREL.ZenneLor.Common.Exceptions.ProcessExceptionModules;

namespace VALREREL.ZenneLor.Common.Threading.ProgressStates
{
    /// <summary>
    /// The state a background runner reports with each progress update: how many of the records
    /// are done, any data for the last record, and the last error.
    /// </summary>
    public class PercentCompletableProgressState
    {
        #region Properties

        private DateTime _StartTime = DateTime.Now;

        public int Total { get; set; }
        public int Completed { get; set; }

        /// <summary>
        /// Completed as a percentage of Total, e.g. 12.34; 0 while Total is 0.
        /// </summary>
        public double PercentCompleted
        {
            get { return Total > 0 ? 100.0 * Completed / Total : 0; }
        }

        /// <summary>
        /// The time still needed at the pace since this state was created, as "hh:mm:ss"; empty
        /// until a record is done.
        /// </summary>
        public string RemainingTimeString
        {
            get
            {
                string ret = "";
                if (Completed > 0 && Total > 0)
                {
                    long remainingTicks = (DateTime.Now - _StartTime).Ticks / Completed * Math.Max(Total - Completed, 0);
                    TimeSpan remaining = TimeSpan.FromTicks(remainingTicks);
                    ret = String.Format("{0:00}:{1:00}:{2:00}", (int)remaining.TotalHours, remaining.Minutes, remaining.Seconds);
                }
                return ret;
            }
        }

        public string Message { get; set; }
        public object Data { get; set; }

        public bool Error { get; set; }
        public Exception Exception { get; set; }
        public ExceptionFatalityType ExceptionFatalityType { get; set; }
        public ExceptionOccuranceType ExceptionOccuranceType { get; set; }
        public int NumberOfErrors { get; set; }
        public int NumberOfRepeatedErrors { get; set; }

        #endregion
    }
}
