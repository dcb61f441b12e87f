/*
 * Base class for importers. Subclasses supply the run loop, the main-record insert, the record
 * count and the data reader. The shared state is indexed by thread id: DataRow[i] and
 * QueryManagers[i] belong to thread slot i, while Status, the error-repeat fields and the trace
 * are shared by all threads. CreateOutputTables fills QueryManagers, and the alternative insert
 * and index creation then use those managers, so it has to run first unless the array is filled
 * some other way. Worker threads call ReadAndInsertRecordAlt with a WorkerAltParameterSet. After
 * five repeats of the same error in a row, it sets the item's Ex so the caller can stop.
 */
using System;
using System.Diagnostics;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using SQLSpatialTools;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Results;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Utils.Files;
using VALREREL.ZenneLor.Common.Utils.Exceptions;
using Tellelin.Esri;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.Interfaces;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.DefaultImplementations;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.AbstractClasses
{
    public abstract class AbstractImporter : IImporter
    {
        public abstract ImporterResult Run();
        public abstract void ReadAndInsertRecord(object o);
        public abstract int GetRecordCount(string FileName);
        public abstract IDataReader GetDataReader(object[] parameters);

        #region Properties
        /// <summary>
        /// Shared by every thread. Counter updates in this class lock on this object.
        /// </summary>
        public ImporterProgressReport Status
        {
            get;
            set;
        }

        /// <summary>
        /// One reusable row per thread slot. Only the thread that owns a slot may use that row at a
        /// given time.
        /// </summary>
        public AbstractReferenceDataRow[] DataRow
        {
            get;
            set;
        }

        public string PMsg { get; set; }

        public string LocalUID { get; set; }

        public string Msg { get; set; }

        public QueryManager[] QueryManagers { get; set; }

        /// <summary>
        /// Counts how many errors in a row have matched PMsg, the previous error text.
        /// </summary>
        public int MCount { get; set; }

        public int TId { get; set; }

        public UIDMatcherTable UIDMatching { get; set; }

        public ReferenceDataConfiguration Input
        {
            get;
            set;
        }

        public BackgroundWorker Worker
        {
            get;
            set;
        }

        public TraceSource Trace
        {
            get;
            set;
        }

        public string AltTempCreated
        {
            get;
            set;
        }

        public OdbcConnection Conn
        {
            get;
            set;
        }
        #endregion Properties

        public AbstractImporter()
        {

        }

        public AbstractImporter(ReferenceDataConfiguration theInput, BackgroundWorker theWorker, TraceSource theTrace)
        {
            Input = theInput;
            Worker = theWorker;
            Trace = theTrace;
            AltTempCreated = null;
            Conn = null;
        }

        /// <summary>
        /// Needs Status, DataRow[0] and a QueryManagers array with at least Input.ThreadMaxCount
        /// slots already in place; otherwise this throws. It first runs the main-table DDL (false),
        /// then the alternative-table DDL (true), all on manager 0.
        /// </summary>
        public void CreateOutputTables()
        {
            Status.Message = "Creating database tables...";
            Worker.ReportProgress(Status.CompletedPercent, Status);
            Trace.TraceEvent(TraceEventType.Verbose, 0, DateTime.Now.ToShortTimeString() + "> Create output Tables if not exist");

            int i = 0;
            for (i = 0; i < Input.ThreadMaxCount; i++)
            {
                // Each thread slot gets its own manager, so parallel inserts don't share a
                // connection.
                QueryManagers[i] = new QueryManager(DataProviderType.SqlServer, DatabaseType.Sql_Server, Input.ConnectionString.GetConnectionString(DataProviderType.SqlServer));
            }

            string[] tableQueries = null;
            tableQueries = DataRow[0].GetCreateTableQuery(Input, false);

            foreach (string tableQuery in tableQueries)
            {
                QueryManagers[0].ExecuteNonQuery(CommandType.Text, tableQuery, true);
            }

            Status.Message = "Creating database alternative tables...";
            Worker.ReportProgress(Status.CompletedPercent, Status);
            Trace.TraceEvent(TraceEventType.Verbose, 0, DateTime.Now.ToShortTimeString() + "> Create output alternative tables if not exist");
            tableQueries = DataRow[0].GetCreateTableQuery(Input, true);
            foreach (string tableQuery in tableQueries)
            {
                QueryManagers[0].ExecuteNonQuery(CommandType.Text, tableQuery, true);
            }

        }

        /// <summary>
        /// Runs the view and index statements from DataRow[0] on manager 0, then reports 100%
        /// progress. This relies on the managers made by CreateOutputTables.
        /// </summary>
        public void CreateOutputIndexes()
        {
            Status.Message = "Creating database indexes...";
            Worker.ReportProgress(Status.CompletedPercent, Status);

            Trace.TraceEvent(TraceEventType.Verbose, 0, DateTime.Now.ToShortTimeString() + "> Create 'all' table and indexes");
            string[] createQueries = null;
            createQueries = DataRow[0].GetCreateViewQuery(Input);
            foreach (string createQuery in createQueries)
            {
                QueryManagers[0].ExecuteNonQuery(CommandType.Text, createQuery, 0, true);
            }
            Worker.ReportProgress(100, Status);
        }

        /// <summary>
        /// Uses the same estimate as Importer.GetRemainingTime. For example, 20 minutes elapsed at
        /// 40% gives 20/40×60 = 30 minutes.
        /// </summary>
        public string GetRemainingTime(ImporterProgressReport s)
        {
            string time = "";
            double span = (DateTime.Now - s.Start).TotalMinutes; //minutes
            if ((s.Percent < 2 && span < 2) || s.Percent <= 0)
            {
                time = "(estimating remaining time ...)";
            }
            else
            {
                int min = Convert.ToInt32((span / s.Percent) * (100 - s.Percent));
                if (min < 1)
                {
                    time = "Almost Done";
                }
                else if (min < 60)
                {
                    time = min + " min(s)";
                }
                else if (min < 24 * 60)
                {
                    time = (min / 60) + " hour(s) and " + ((min % 60) / 5) * 5 + " min(s)";
                }
                else
                {
                    time = (min / 60 / 24) + " day(s) and " + ((min % (24 * 60)) / 60) + " hour(s)";
                }
            }
            return time;
        }

        //reads the dataset record to the associated rows for each thread, and inserts into the appropriate table
        public void ReadAndInsertRecordAlt(object o)
        {
            string query = null;

            // This cast sits outside the try block, so an argument of any other type throws
            // InvalidCastException to the caller.
            WorkerAltParameterSet s = (WorkerAltParameterSet)o;
            try
            {
                // Fills this thread's own row from the raw values using the alternative mapping.
                // No lock is taken, so two items with the same ThreadID must not run at once.
                DataRow[s.ThreadID].Populate(s.Records, Input.AlternativeMapping, new object[] { UIDMatching, s.FileID });
                //decide the table name
                string tableName;
                // With base name "Addr" and state "CA", per-state mode gives "Addr_CA_Alt"; every
                // other mode gives "Addr_Alt".
                if (Input.TableMultiplicityMode == TableMultiplicityModes.OneTablePerState)
                    tableName = Input.TableBaseName + "_" + DataRow[s.ThreadID].Address.State + "_Alt";
                else
                    tableName = Input.TableBaseName + "_Alt";

                //make query
                query = DataRow[s.ThreadID].GetAsInsertQuery(tableName, -1, true, Input);

                // The record is counted before the insert, so a failing insert appears in both
                // ProcessedRecordCount and Fails.
                lock (Status)
                {
                    Status.PrematureResult.ProcessedRecordCount++;
                }

                // Reopens the connection when it isn't open, for example after the periodic close
                // below.
                if (QueryManagers[s.ThreadID].Connection.State != ConnectionState.Open)
                    QueryManagers[s.ThreadID].Connection.Open();

                int rowsAffected = QueryManagers[s.ThreadID].ExecuteNonQuery(CommandType.Text, query, 0, false);
                lock (Status)
                {
                    Status.PrematureResult.ProcessedInsertCount += rowsAffected;
                    // The insert total is shared by all threads. When it lands exactly on 999,
                    // 1999 and so on, the connection of whichever thread got there is closed, and
                    // its next call reopens it. A step of more than one row can skip past these
                    // values.
                    if (Status.PrematureResult.ProcessedInsertCount % 1000 == (1000 - 1))
                    {
                        QueryManagers[s.ThreadID].Connection.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                // Error bookkeeping locks on the importer itself, so PMsg, MCount and Msg change
                // together.
                lock (this)
                {
                    Status.PrematureResult.Fails++;
                    Msg = ExceptionUtils.PrepareErrorMessage(ex);
                    Trace.TraceEvent(TraceEventType.Error, 0, DateTime.Now.ToLongTimeString() + "> An error occured during alternative table record process: " + Msg);
                    //stop progress batch if the same error is repeating
                    if (PMsg == Msg)
                    {
                        MCount++;
                    }
                    else
                    {
                        PMsg = Msg;
                        MCount = 0;
                    }

                    // The first error text resets MCount to 0, and each identical error after it
                    // adds 1. The sixth identical error in a row, counted across all threads,
                    // makes it 5 > 4 and sets Ex. A different error in between starts the count
                    // again; successful records do not.
                    if (MCount > 4)
                    {
                        MCount = 0;
                        s.Ex = new Exception("Repeated error found in this table. " + ex.Message + ". Breaking the loop. Look in the log file for more detail.");
                    }

                }
            }
        }
    }
}
