using System.ComponentModel;

namespace VALREREL.ZenneLor.Common.Databases.Runners.AbstractClasses
{
    /// <summary>
    /// A database runner that may run inside a BackgroundWorker and counts the records it has
    /// to do and has done.
    /// </summary>
    public abstract class AbstractBackgroundWorkableDatabaseRunner
          : AbstractBackgroundWorkableRunner
    {
        #region Properties

        public int RecordsTotal { get; set; }
        public int RecordsCompleted { get; set; }

        #endregion

        #region Constructors

        public AbstractBackgroundWorkableDatabaseRunner()
        {
        }

        public AbstractBackgroundWorkableDatabaseRunner(BackgroundWorker backgroundWorker)
            : base(backgroundWorker)
        {
        }

        #endregion
    }
}
