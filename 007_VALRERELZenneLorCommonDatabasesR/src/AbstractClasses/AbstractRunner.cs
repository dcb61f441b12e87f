using System;

namespace VALREREL.ZenneLor.Common.Databases.Runners.AbstractClasses
{
    /// <summary>
    /// The root of every runner: one job started by Run, a stop flag it polls, and the exception
    /// that ended it, if any.
    /// </summary>
    public abstract class AbstractRunner
    {
        #region Properties

        private volatile bool _ShouldStopFlag = false;

        /// <summary>
        /// Set (from any thread) to ask the job to stop at the next record. The flag is volatile so
        /// the worker thread sees the change.
        /// </summary>
        public bool ShouldStopFlag
        {
            get { return _ShouldStopFlag; }
            set { _ShouldStopFlag = value; }
        }

        /// <summary>
        /// True when the job ended because of an exception, which is then kept in Exception.
        /// </summary>
        public bool ExceptionOccurred { get; set; }
        public Exception Exception { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Does the job. Errors are not thrown out of it: they set ExceptionOccurred and Exception.
        /// </summary>
        public abstract void Run();

        #endregion
    }
}
