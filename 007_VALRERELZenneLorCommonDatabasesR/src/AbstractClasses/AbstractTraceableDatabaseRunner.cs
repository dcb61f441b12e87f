/*
 * Database runner base that carries an optional TraceSource for subclasses to log through.
 */
using System.Data.Common;
using System.Diagnostics;



using VALREREL.ZenneLor.Common.Databases.Runners.Interfaces;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;


namespace VALREREL.ZenneLor.Common.Databases.Runners.AbstractClasses
{
    public abstract class AbstractTraceableDatabaseRunner
          : AbstractDatabaseRunner, ITraceableDatabaseRunner
    {

        /// <summary>
        /// Stays null unless it is set through the property or the one-argument constructor, so
        /// callers must check for null before tracing.
        /// </summary>
        private TraceSource _TraceSource = null;
        public TraceSource TraceSource
        {
            get
            {
                return _TraceSource;
            }
            set
            {
                _TraceSource = value;
            }
        }

        public AbstractTraceableDatabaseRunner()
        {
        }

        public AbstractTraceableDatabaseRunner(TraceSource traceSource)
        {
            this.TraceSource = traceSource;
        }
    }
}
