namespace VALREREL.ZenneLor.Common.Databases.Runners.AbstractClasses
{
    /// <summary>
    /// A runner whose job works through a database, without a background worker. Run stays
    /// abstract: the subclass decides what the job does.
    /// </summary>
    public abstract class AbstractDatabaseRunner
          : AbstractRunner
    {
        public AbstractDatabaseRunner()
        {
        }
    }
}
