/*
 * Keeps a SQL Server table that maps a pair of file id and local unique id to a global id. Init
 * creates the table if it is absent and must succeed before Add or Get can work. Each call locks
 * the instance, so calls on one instance run one at a time. Failures are traced as warnings and
 * turned into return values, never thrown.
 */
using System;
using VALREREL.ZenneLor.Common.Core.Databases;
using System.Data.SqlClient;
using System.Data;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using System.Diagnostics;
using VALREREL.ZenneLor.Geocoding.ReferenceData.Properties;
using VALREREL.ZenneLor.Common.Utils.Exceptions;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager
{
    public class UIDMatcherTable
    {
        private QueryManager qm;
        private TraceSource trace;
        private string TableName;

        public UIDMatcherTable(string con, TraceSource t, string tname)
        {
            trace = t;
            // The connection string is used for every query this instance runs.
            qm = new QueryManager(DataProviderType.SqlServer, DatabaseType.Sqlserver2008, con);
            TableName = tname;
        }

        internal bool Init()
        {
            bool ret = false;
            lock (this)
            {
                try
                {
                    // The composite primary key on (FileID, LocalUID) means a second Add for the
                    // same pair fails instead of creating a duplicate.
                    string query = "IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'" + TableName + "') AND type in (N'U'))"
                        + " BEGIN"
                        + Environment.NewLine + "CREATE TABLE dbo.[" + TableName + "] (FileID int NOT NULL,LocalUID varchar(255) NOT NULL,GlobalID int NOT NULL) ON [PRIMARY];"
                        + Environment.NewLine + "ALTER TABLE dbo.[" + TableName + "] ADD CONSTRAINT PK_" + TableName + " PRIMARY KEY CLUSTERED (FileID, LocalUID) ON [PRIMARY];"
                        + " END";

                    // The batch holds only DDL and reports no row count, so completing it counts as
                    // success; database errors are caught below,
                    // traced as warnings and reported as false rather than thrown.
                    qm.ExecuteNonQuery(CommandType.Text, query, true);
                    ret = true;
                }
                catch (Exception e)
                {
                    ret = false;
                    string error = ExceptionUtils.PrepareErrorMessage(e);
                    trace.TraceEvent(TraceEventType.Warning, (int) ProcessEvents.Executing, DateTime.Now.ToShortTimeString()
                        + "> Error occurred in UID matching initialization:"
                        + Environment.NewLine + error);
                }
            }
            return ret;            
        }

        internal bool Add(int fileID, string LocalUID, int globalID)
        {
            bool ret = false;
            lock(this)
            {
                try
                {
                    // Single quotes in LocalUID are doubled for the SQL literal, and a null
                    // LocalUID is stored as an empty string.
                    string query = "INSERT INTO [dbo].[" + TableName + "] VALUES (" + fileID + ",'" + (LocalUID ?? string.Empty).Replace("'", "''") + "'," + globalID + ")";

                    // True only when at least one row was inserted. A duplicate key raises an
                    // error, which the catch below turns into false.
                    ret = qm.ExecuteNonQuery(CommandType.Text, query, 0, true) > 0;
                }
                catch (Exception e)
                {
                    ret = false;
                    string error = ExceptionUtils.PrepareErrorMessage(e);
                    trace.TraceEvent(TraceEventType.Warning, (int)ProcessEvents.Executing, DateTime.Now.ToShortTimeString()
                        + "> Error occurred in UID matching insertion:"
                        + Environment.NewLine + error);
                }
            }
            return ret;
        }

        /// <summary>
        /// Select UID for file + LocalUID
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="LocalUID"></param>
        /// <returns>-1 for no UID</returns>
        internal int Get(int fileID, string LocalUID)
        {
            int ret = -1;
            lock (this)
            {
                try
                {
                    string query = "SELECT GlobalID FROM [dbo].[" + TableName + "] WHERE FileID = " + fileID + " AND LocalUID = '" + (LocalUID ?? string.Empty).Replace("'", "''") + "'";

                    // The global id for the pair comes back as a single integer.
                    ret = qm.ExecuteScalarInt(CommandType.Text, query, true);
                }
                catch (Exception e)
                {
                    // An error gives the same -1 as a missing mapping, so callers cannot tell the
                    // two apart from the result.
                    ret = -1;
                    string error = ExceptionUtils.PrepareErrorMessage(e);
                    trace.TraceEvent(TraceEventType.Warning, (int)ProcessEvents.Executing, DateTime.Now.ToShortTimeString()
                        + "> Error occurred in UID matching selection:"
                        + Environment.NewLine + error);
                }
            }
            return ret;
        }
    }
}
