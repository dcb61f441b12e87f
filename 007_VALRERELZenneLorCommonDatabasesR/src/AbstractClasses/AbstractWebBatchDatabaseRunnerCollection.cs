/*
 * Registry that pairs each worker Thread with its web status-reportable runner under a shared
 * Guid, so later requests can find the thread and poll or cancel its runner. The two Hashtables
 * are written separately, each under its own lock, and reads take no lock.
 */
using System;
using System.Collections;
using System.Threading;

using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Databases.Runners.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Runners.AbstractClasses
{
    /// <summary>
    /// This class will maintain keep track of running thread n a global (user session) scale
    /// </summary>
    public class AbstractWebBatchDatabaseRunnerCollection
    {
        public Hashtable ThreadsTable { get; set; }
        public Hashtable RunnersTable { get; set; }

        public AbstractWebBatchDatabaseRunnerCollection()
        {
            ThreadsTable = new Hashtable();
            RunnersTable = new Hashtable();
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public Thread GetThread(Guid id)
        {
            Thread t = null;
            if (this.ThreadsTable.Contains(id))
            {
                t = (Thread)this.ThreadsTable[id];
            }
            return t;
        }

        public ITraceableBackgroundWorkableWebStatusReportableDatabaseRunner GetRunner(Guid id)
        {
            ITraceableBackgroundWorkableWebStatusReportableDatabaseRunner runner = null;
            if (this.RunnersTable.Contains(id))
            {
                runner = (ITraceableBackgroundWorkableWebStatusReportableDatabaseRunner)this.RunnersTable[id];
            }
            return runner;
        }

        public void Add(Guid id, Thread t, ITraceableBackgroundWorkableWebStatusReportableDatabaseRunner runner)
        {
            Hashtable tht = this.ThreadsTable;
            // Monitor.Enter with Exit in finally works like lock and releases the table even if
            // Add throws.
            Monitor.Enter(tht);
            try
            {

                // A duplicate id is ignored, so the first thread and runner registered under that
                // Guid stay in place.
                if (!this.ThreadsTable.Contains(id))
                {
                    this.ThreadsTable.Add(id, t);
                }
            }
            finally
            {
                Monitor.Exit(tht);
            }

            Hashtable rht = this.RunnersTable;
            Monitor.Enter(rht);
            try
            {

                if (!this.RunnersTable.Contains(id))
                {
                    this.RunnersTable.Add(id, runner);
                }
            }
            finally
            {
                Monitor.Exit(rht);
            }


        }

        public void Remove(Guid id)
        {
            // Removing an unknown id does nothing; each table is cleared under its own lock, one
            // after the other.
            lock (this.ThreadsTable)
            {
                if (this.ThreadsTable.Contains(id))
                {
                    this.ThreadsTable.Remove(id);
                }
            }
            lock (this.RunnersTable)
            {
                if (this.RunnersTable.Contains(id))
                {
                    this.RunnersTable.Remove(id);
                }
            }
        }
    }
}
