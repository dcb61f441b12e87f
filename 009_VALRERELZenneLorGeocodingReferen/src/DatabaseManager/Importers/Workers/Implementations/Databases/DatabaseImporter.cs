/*
 * Imports the rows of one SQL Server table into the reference data output tables, using a fixed
 * pool of worker threads. Run validates the mappings, creates the output tables, counts the source
 * rows and then reads each row into its own one-row DataTable. It hands that table to
 * ReadAndInsertRecord on a thread slot chosen round-robin, and reuses a slot only after joining
 * the slot's previous thread. Each worker touches only the DataRow and QueryManagers entries at
 * its slot index, while the Status counters and UIDMatching are shared and updated under locks. A
 * worker sets its parameter set's Ex only after the same error repeats, and Run rethrows it when
 * it joins that slot.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Security;
using System.IO;
using Microsoft.SqlServer.Types;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Results;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;
using Tellelin.Esri;
using System.Threading;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.AbstractClasses;
using VALREREL.ZenneLor.Common.Utils.Files;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Utils.Exceptions;


namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.Implementations.Databases
{
    /// <summary>
    /// Reads its source from Input.SingleDatabaseTableTable over
    /// Input.SingleDatabaseTableConnectionString instead of from shapefiles.
    /// </summary>
    public class DatabaseImporter : AbstractImporter
    {
        public DatabaseImporter()
            : base()
        {

        }
        /// <summary>
        /// Hands the configuration, the BackgroundWorker used for progress and cancellation, and
        /// the trace source to the base class.
        /// </summary>
        public DatabaseImporter(ReferenceDataConfiguration theInput, BackgroundWorker theWorker, TraceSource theTrace)
            : base(theInput, theWorker, theTrace)
        {

        }

        /// <summary>
        /// Wraps the name in square brackets and doubles any closing bracket, so "a]b" becomes
        /// "[a]]b]" and null becomes "[]". A dotted name such as "dbo.T" becomes the single
        /// identifier "[dbo.T]", not a schema-qualified name.
        /// </summary>
        private static string QuoteTableName(string tableName)
        {
            return "[" + (tableName ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Expects parameters[0] to be an already opened QueryManager. The caller keeps ownership
        /// and closes the reader and connection. Only the command text reaches ExecuteReader, and
        /// it selects every column of the source table.
        /// </summary>
        public override IDataReader GetDataReader(Object[] parameters)
        {
            QueryManager databaseTableQueryManager = (QueryManager)parameters[0];
            string inputQuery = "SELECT * FROM " + QuoteTableName(Input.SingleDatabaseTableTable);

            SqlCommand myCommand = new SqlCommand(inputQuery);
            databaseTableQueryManager.AddParameters(myCommand.Parameters);
            return databaseTableQueryManager.ExecuteReader(CommandType.Text, myCommand.CommandText, false);
        }

        /// <summary>
        /// FileName is ignored. The count comes from a separate QueryManager on the source
        /// connection string, and the -1 start value is replaced by the ExecuteScalarInt result.
        /// Run uses it only as the denominator of the progress percentage.
        /// </summary>
        public override int GetRecordCount(string FileName)
        {
            int recordCount = -1;

            QueryManager databaseTableQueryManager = new QueryManager(DataProviderType.SqlServer, DatabaseType.Sql, Input.SingleDatabaseTableConnectionString);
            string inputQuery = "SELECT count(*) FROM " + QuoteTableName(Input.SingleDatabaseTableTable);

            SqlCommand myCommand = new SqlCommand(inputQuery);
            databaseTableQueryManager.AddParameters(myCommand.Parameters);
            recordCount = databaseTableQueryManager.ExecuteScalarInt(CommandType.Text, myCommand.CommandText, true);
            return recordCount;
        }

        /// <summary>
        /// Exceptions do not leave this method. They mark Status.PrematureResult as a critical
        /// error with a message, and that result object is returned in every case.
        /// </summary>
        public override ImporterResult Run()
        {
            // z sizes every per-slot array and is also the modulus for picking the next thread
            // slot.
            int z = Input.ThreadMaxCount;
            Status = new ImporterProgressReport();
            Status.PrematureResult = new ImporterResult();
            IDataReader reader = null;
            DataRow = new AbstractReferenceDataRow[z];
            QueryManagers = new QueryManager[z];
            DatabaseWorkerParameterSet[] wPars = new DatabaseWorkerParameterSet[z];
            Thread[] wThrs = new Thread[z];
            // The matcher table name is the base table name plus "_LocalUID", so a base of
            // "Streets" gives "Streets_LocalUID".
            UIDMatching = new UIDMatcherTable(Input.ConnectionString.GetConnectionString(DataProviderType.SqlServer), Trace, Input.TableBaseName + "_LocalUID");

            try
            {
                Status.Message = "Initializing...";
                GC.WaitForPendingFinalizers();
                Worker.ReportProgress(Status.CompletedPercent, Status);
                Trace.TraceEvent(TraceEventType.Information, (int)ReferenceDataManagerConstants.ReferenceDataManagerProcessEvents.Icompleted, DateTime.Now.ToShortTimeString() + "> " + "Importing started");
                // One row object per slot means concurrent workers never share a row instance. For
                // an AddressType outside the three cases, the slot stays null.
                for (int j = 0; j < z; j++)
                {
                    switch (Input.AddressType)
                    {
                        case AddressTypes.SingleAddress:
                            DataRow[j] = new ReferenceDataRowSingleAddress();
                            break;
                        case AddressTypes.RangeAddressNickle:
                            DataRow[j] = new ReferenceDataRowNickleStreet();
                            break;
                        case AddressTypes.RangeAddressDime:
                            DataRow[j] = new ReferenceDataRowDimeStreet();
                            break;
                        default:
                            break;
                    }
                }

                Status.Message = "Validating mappings...";
                Worker.ReportProgress(Status.CompletedPercent, Status);
                Trace.TraceEvent(TraceEventType.Verbose, (int)ReferenceDataManagerConstants.ReferenceDataManagerProcessEvents.ICreate, DateTime.Now.ToShortTimeString() + "> " + "Validating mapping tables");
                // CleanupAndValidate returns its problems as text, and any non-empty text aborts
                // the import through the catch block.
                string errors = Input.Mapping.CleanupAndValidate();
                if (!string.IsNullOrEmpty(errors))
                {
                    throw new Exception(errors);
                }

                if (Input.AlternativeMapping != null)
                {
                    errors = Input.AlternativeMapping.CleanupAndValidate();
                }

                // When AlternativeMapping is null, errors still holds the first result, which was
                // empty, so this check passes.
                if (!string.IsNullOrEmpty(errors))
                {
                    throw new Exception(errors);
                }

                Status.Message = "Reading Input table...";
                Worker.ReportProgress(Status.CompletedPercent, Status);
                Trace.TraceEvent(TraceEventType.Verbose, (int)ReferenceDataManagerConstants.ReferenceDataManagerProcessEvents.ICreate, DateTime.Now.ToShortTimeString() + "> " + "Listing Input table");

                // Output tables are created and the UID matcher is initialised before any row is
                // read, because the workers insert into both.
                CreateOutputTables();

                UIDMatching.Init();

                int recordCount = GetRecordCount(null);

                // Each slot's manager gets a single @shape parameter typed as the SQL Server
                // geography UDT. The worker sets its Value for each record before executing the
                // insert.
                for (int i = 0; i < Input.ThreadMaxCount; i++)
                {
                    QueryManagers[i].Parameters = new IDbDataParameter[1];
                    QueryManagers[i].Parameters[0] = new SqlParameter("@shape", null);
                    ((SqlParameter)QueryManagers[i].Parameters[0]).SqlDbType = SqlDbType.Udt;
                    ((SqlParameter)QueryManagers[i].Parameters[0]).UdtTypeName = "geography";
                }
                Status.Start = DateTime.Now;
                Status.Message = "Importing main table(s)...";
                Status.ProcessingFile = Input.SingleDatabaseTableTable;

                // Reading uses its own connection, separate from the per-slot insert connections,
                // and it stays open for the whole loop.
                QueryManager databaseTableQueryManager = new QueryManager(DataProviderType.SqlServer, DatabaseType.Sql, Input.SingleDatabaseTableConnectionString);
                databaseTableQueryManager.Open();
                reader = GetDataReader(new object[] { databaseTableQueryManager });

                // c counts the rows read. It becomes the worker's FileID and the numerator of the
                // progress percentage.
                int c = 0;
                //
                // Use the reader as needed.
                while (reader.Read())
                {
                    // Build dataTable
                    DataTable dataTableRow = new DataTable();

                    // The schema is read again for every row. Its "columnName" values name
                    // object-typed columns, so each row gets a fresh table that the worker owns
                    // after the reader moves on.
                    DataTable schemaTable = reader.GetSchemaTable();
                    for (int i = 0; i < schemaTable.Rows.Count; i++)
                    {
                        DataRow dataRow = schemaTable.Rows[i];
                        string columnName = Convert.ToString(dataRow["columnName"]);
                        dataTableRow.Columns.Add(new DataColumn(columnName, typeof(object)));
                    }

                    DataRow row = dataTableRow.NewRow();

                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[i] = reader[i];

                    }

                    // add row to datatable
                    dataTableRow.Rows.Add(row);

                    // Cancellation is checked after the row is copied but before it is dispatched,
                    // so the row read last is not imported.
                    if (Worker.CancellationPending)
                    {
                        break;
                    }

                    // The slot index advances before use; with z = 4 and TId = 3, the next slot is
                    // 0.
                    TId = (TId + 1) % z;


                    // Reached the limit of available threads, so we wait for the least recently started thread to finish
                    // before we create a new one
                    if (wThrs[TId] != null)
                    {
                        // Join blocks until the slot's earlier thread finishes. This keeps at most
                        // z workers running and frees that slot's row object and QueryManager.
                        wThrs[TId].Join();
                        wThrs[TId] = null;

                        // look if exception occured on the process
                        if (wPars[TId].Ex != null)
                        {
                            // Rethrowing ends the read loop and lands in the catch block as a
                            // critical error.
                            throw wPars[TId].Ex;
                        }
                    }

                    // A new thread is started for every record. Only its slot, not the thread
                    // itself, is reused.
                    wThrs[TId] = new Thread(this.ReadAndInsertRecord);

                    // the rec object is being generated by the reader object on every iteration, 
                    // so we can assign it to the worker parameters package
                    wPars[TId] = new DatabaseWorkerParameterSet(c, dataTableRow, TId);
                    wThrs[TId].Start(wPars[TId]);

                    // The percentage uses c before it is incremented, so row c = 50 of 200 reports
                    // 25.0.
                    Status.Percent = (Convert.ToDouble(c) / Convert.ToDouble(recordCount)) * 100.0;
                    Status.RemTime = GetRemainingTime(Status);
                    Worker.ReportProgress(Status.CompletedPercent, Status);

                    c++;
                }
                if (databaseTableQueryManager != null)
                {
                    // The source reader and connection are closed before the remaining workers are
                    // awaited.
                    databaseTableQueryManager.CloseReader();
                    databaseTableQueryManager.Close();
                }

                // Drains every slot. It joins any started thread, rethrows a stored worker error,
                // then closes that slot's insert connection and clears its parameters.
                for (int i = 0; i < z; i++)
                {
                    // ensure no more threads are running
                    if ((wThrs[i] != null) && (wThrs[i].ThreadState != System.Threading.ThreadState.Unstarted))
                    {
                        wThrs[i].Join();
                        // look if exception occured in the last process
                        if (wPars[i].Ex != null)
                        {
                            throw wPars[i].Ex;
                        }
                    }
                    QueryManagers[i].Connection.Close();
                    QueryManagers[i].Parameters = null;
                    wThrs[i] = null;
                }

                // Indexes are built only after every worker has been joined, so all inserts are
                // done.
                CreateOutputIndexes();

                Status.PrematureResult.CriticalError = false;
                // Canceled records whether cancellation was requested by the end of the run.
                Status.PrematureResult.Canceled = Worker.CancellationPending;
            }
            catch (Exception ex)
            {
                Msg = ExceptionUtils.PrepareErrorMessage(ex);
                Status.PrematureResult.CriticalError = true;

                // When there is an inner exception, the reported message comes from the innermost
                // exception rather than the wrapper.
                if (ex.InnerException != null)
                {
                    Status.PrematureResult.Message = ex.GetBaseException().Message;
                }
                else
                {
                    Status.PrematureResult.Message = ex.Message;
                }

                Trace.TraceEvent(TraceEventType.Critical, (int)ReferenceDataManagerConstants.ReferenceDataManagerProcessEvents.IAtemptMissed, DateTime.Now.ToShortTimeString() + "> " + "Critical error occurred." + Environment.NewLine + Msg);
            }
            finally
            {
                // Runs on success and on failure. Conn and AltTempCreated are base members that
                // this class does not set, so they are handled only if already populated.
                reader?.Close();

                Conn?.Close();

                if (!string.IsNullOrEmpty(AltTempCreated))
                {
                    File.Delete(AltTempCreated);
                }

                // The fail count is logged even after a critical error.
                Trace.TraceEvent(TraceEventType.Information, (int)ReferenceDataManagerConstants.ReferenceDataManagerProcessEvents.IAccepted, DateTime.Now.ToShortTimeString() + "> " + "Importing Finished. Fail count = " + Status.PrematureResult.Fails);
            }

            return Status.PrematureResult;
        }

        /// <summary>
        /// Runs on a worker thread with a DatabaseWorkerParameterSet. ThreadID selects this
        /// worker's row object and QueryManager. Errors are caught here and counted, and they reach
        /// Run only through parameters.Ex.
        /// </summary>
        public override void ReadAndInsertRecord(object o)
        {
            string sql = null;
            DataTable resultTable = null;
            int rowsInsertedCount;
            DatabaseWorkerParameterSet parameters = (DatabaseWorkerParameterSet)o;

            try
            {
                // Only the first row of the one-row table is used.
                DataRow record = parameters.Record.Rows[0];

                // Copies the values in column order for Populate.
                object[] cols = new object[parameters.Record.Columns.Count];
                for (int i = 0; i < parameters.Record.Columns.Count; i++)
                {
                    cols[i] = record[i];
                }

                SqlGeography shape = null;
                // Checks every mapped type name of every mapping row, ignoring case. A later match
                // overwrites an earlier one, so the last non-null shape column wins, and DBNull
                // values are skipped.
                foreach (ReferenceDataMappingRow column in Input.Mapping.FieldList)
                {
                    string name = column.Shapefield.Name; //Used as column name
                    foreach (string type in column.MappedColumns)
                    {
                        if (string.Compare(type, "SqlGeography", true) == 0)
                        {
                            if (record[name] != DBNull.Value)
                            {
                                shape = (SqlGeography)record[name];
                            }
                        }
                        else if (string.Compare(type, "SqlGeometry", true) == 0)
                        {
                            if (record[name] != DBNull.Value)
                            {
                                // The value is read as text, parsed as geometry with SRID 4269 and
                                // converted to geography by the spatial tools helper.
                                string wkt = Convert.ToString(record[name]);
                                SqlGeometry geometry = SqlGeometry.STGeomFromText(new SqlChars(wkt), 4269);
                                SqlGeographyBuilder gb = new SqlGeographyBuilder();
                                shape = SQLSpatialTools.SQLSpatialToolsFunctions.VacuousGeometryToGeography(geometry, 4269);
                            }
                        }
                        else if (string.Compare(type, "GeometryWKT", true) == 0)
                        {
                            if (record[name] != DBNull.Value)
                            {
                                // Here the text is parsed directly as geography with SRID 4269.
                                string wkt = Convert.ToString(record[name]);
                                SqlChars strs = new SqlChars(wkt);
                                shape = SqlGeography.STGeomFromText(strs, 4269);
                            }
                        }
                    }
                }

                // A record with no usable shape fails here and is counted in the catch block like
                // any other error.
                if (shape == null)
                {
                    throw new Exception("Shape column has not been identified");
                }

                DataRow[parameters.ThreadID].Populate(cols, Input.Mapping, new object[] { shape });


                string tableName = Input.TableBaseName;
                if (Input.TableMultiplicityMode == TableMultiplicityModes.OneTablePerState)
                {
                    // With a base of "Streets" and state "CA", the target table is "Streets_CA".
                    tableName = tableName + "_" + DataRow[parameters.ThreadID].Address.State;
                }

                sql = DataRow[parameters.ThreadID].GetAsInsertQuery(tableName, parameters.FileID, false, Input);

                // The processed count goes up before the insert runs, so it counts attempts,
                // including inserts that later fail.
                lock (Status)
                {
                    Status.PrematureResult.ProcessedRecordCount++;
                }

                // Binds this record's shape to the slot's @shape parameter that Run set up.
                QueryManagers[parameters.ThreadID].Parameters[0].Value = DataRow[parameters.ThreadID].Shape;

                // Reopens the connection, which is closed every thousand inserts below.
                if (QueryManagers[parameters.ThreadID].Connection.State != ConnectionState.Open)
                {
                    QueryManagers[parameters.ThreadID].Connection.Open();
                }
                
                //
                // This line actually inserts the record using the query generated from ------> DataRow[parameters.ThreadID].GetAsInsertQuery();
                if (Input.Mapping.UIDFieldIndex > -1)
                {
                    resultTable = QueryManagers[parameters.ThreadID].ExecuteDataTable(CommandType.Text, sql, 0, false);
                    rowsInsertedCount = resultTable.Rows.Count;
                }
                else
                {
                    resultTable = null;
                    rowsInsertedCount = QueryManagers[parameters.ThreadID].ExecuteNonQuery(CommandType.Text, sql, 0, false);
                }

                lock (Status)
                {
                    Status.PrematureResult.ProcessedInsertCount = Status.PrematureResult.ProcessedInsertCount + rowsInsertedCount;

                    // When the running total modulo 1000 is 999 (999, 1999, ...), this slot's
                    // connection is closed, and the slot's next record reopens it. A total that
                    // jumps past 999 in one step does not trigger the close.
                    if ((Status.PrematureResult.ProcessedInsertCount % 1000) == 999)
                    {
                        QueryManagers[parameters.ThreadID].Connection.Close();
                    }
                }

                if (resultTable != null)
                {
                    // Each returned row holds an int in column 0, the local UID in column 1 and
                    // the file id in column 2. If Add rejects the pair, an exception is raised and
                    // the record is counted as failed.
                    foreach (DataRow row in resultTable.Rows)
                    {
                        lock (UIDMatching)
                        {
                            parameters.FileID = Convert.ToInt32(row[2]);
                            LocalUID = row[1].ToString();
                            if (!UIDMatching.Add(parameters.FileID, LocalUID, Convert.ToInt32(row[0])))
                            {
                                throw new Exception("The provided ID for shapefile (FileID = " + parameters.FileID + ") was not inserted (" + LocalUID + ").");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // PMsg and MCount track consecutive identical error messages across all workers. A
                // new message resets MCount to 0 and each repeat adds 1, so the sixth identical
                // error in a row exceeds 4, sets Ex and resets the counter.
                lock (this)
                {
                    Status.PrematureResult.Fails++;
                    Msg = ExceptionUtils.PrepareErrorMessage(ex);
                    Trace.TraceEvent(TraceEventType.Error, (int)ReferenceDataManagerConstants.ReferenceDataManagerProcessEvents.ICreate, DateTime.Now.ToLongTimeString() + "> An error occured during shapefile record process: " + Msg);

                    if (PMsg == Msg)
                        MCount = MCount + 1;
                    else
                    {
                        PMsg = Msg;
                        MCount = 0;
                    }
                    if (MCount > 4)
                    {
                        MCount = 0;
                        // Run rethrows this exception when it next joins this slot, which stops
                        // the whole import.
                        parameters.Ex = new Exception("Repeated error found in this shapefile. " + ex.Message + ". Breaking the loop. Look in the log file for more detail.");
                    }
                }
            }
        }
    }
}
