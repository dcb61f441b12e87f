using System.ComponentModel;
using System.Diagnostics;

namespace VALREREL.ZenneLor.Common.Databases.Runners.AbstractClasses
{
    /// <summary>
    /// A traceable database runner that may run inside a BackgroundWorker and counts the records
    /// it has to do and has done.
    /// </summary>
    public abstract class AbstractTraceableBackgroundWorkableDatabaseRunner
          : AbstractTraceableBackgroundWorkableRunner
    {
        #region Properties

        public int RecordsTotal { get; set; }
        public int RecordsCompleted { get; set; }

        #endregion

        #region Constructors

        public AbstractTraceableBackgroundWorkableDatabaseRunner()
        {
        }

        public AbstractTraceableBackgroundWorkableDatabaseRunner(TraceSource traceSource)
            : base(traceSource)
        {
        }

        public AbstractTraceableBackgroundWorkableDatabaseRunner(BackgroundWorker backgroundWorker)
            : base(backgroundWorker)
        {
        }

        public AbstractTraceableBackgroundWorkableDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource)
            : base(backgroundWorker, traceSource)
        {
        }

        #endregion
    }
}
