using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;

using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.Runners.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Runners.Options;
using VALREREL.ZenneLor.Common.Exceptions.ProcessExceptionModules;
using VALREREL.ZenneLor.Common.Threading.ProgressStates;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Utils.Files;

namespace VALREREL.ZenneLor.Common.Databases.Runners.AbstractClasses
{
    /// <summary>
    /// A batch database runner: Run counts the work (GetWorkCount), reads it (GetWorkAsDataReader)
    /// and hands each record to ProcessRecord and UpdateRecord (ProcessRecords), reporting progress
    /// to the BackgroundWorker and tracing to the TraceSource. Subclasses supply ProcessRecord and
    /// override the other steps where the defaults (whole table, bookkeeping field "Processed")
    /// do not fit. The options come from BatchDatabaseOptions or, when that is not set, from the
    /// worker's argument.
    /// </summary>
    public abstract class AbstractTraceableBackgroundWorkableWebStatusReportableDatabaseRunner
        : AbstractTraceableBackgroundWorkableStatusReportableDatabaseRunner, ITraceableBackgroundWorkableWebStatusReportableDatabaseRunner
    {
        #region Constants

        /// <summary>
        /// The bookkeeping field (see OutputBookKeepingFields) the defaults set to 1 once a record
        /// is done and skip when NonProcessedOnly is set.
        /// </summary>
        public const string FIELD_NAME_PROCESSED = "Processed";

        #endregion

        #region Properties

        public string RunnerName { get; set; }

        /// <summary>
        /// The database a web host gives for this job's status, as passed to the constructor.
        /// </summary>
        public DataProviderType WebStatusDataProviderType { get; set; }
        public DatabaseType WebStatusDatabaseType { get; set; }
        public string WebStatusConnectionString { get; set; }

        public BatchDatabaseOptions BatchDatabaseOptions { get; set; }

        private QueryManager _DBManagerInputData = null;
        private QueryManager _DBManagerInputDataUpdate = null;

        /// <summary>
        /// Reads the work. Built from BatchDatabaseOptions on first use unless set; Run opens its
        /// connection before GetWorkAsDataReader and closes it at the end.
        /// </summary>
        public QueryManager DBManagerInputData
        {
            get
            {
                if (_DBManagerInputData == null && BatchDatabaseOptions != null)
                {
                    _DBManagerInputData = new QueryManager(BatchDatabaseOptions.DataProviderType, BatchDatabaseOptions.DatabaseType, BatchDatabaseOptions.DatabaseConnectionString);
                }
                return _DBManagerInputData;
            }
            set { _DBManagerInputData = value; }
        }

        /// <summary>
        /// Writes the results, on a connection of its own so that it does not meet the open
        /// reader. Built like DBManagerInputData.
        /// </summary>
        public QueryManager DBManagerInputDataUpdate
        {
            get
            {
                if (_DBManagerInputDataUpdate == null && BatchDatabaseOptions != null)
                {
                    _DBManagerInputDataUpdate = new QueryManager(BatchDatabaseOptions.DataProviderType, BatchDatabaseOptions.DatabaseType, BatchDatabaseOptions.DatabaseConnectionString);
                }
                return _DBManagerInputDataUpdate;
            }
            set { _DBManagerInputDataUpdate = value; }
        }

        /// <summary>
        /// True once the update connection has been closed for this run, so it is closed only
        /// once.
        /// </summary>
        public bool DBManagerInputDataUpdateClosed { get; set; }

        public bool ShouldOutputToDatabase { get; set; }
        public bool ShouldOutputToTextFile { get; set; }

        private string _OutputToTextFileSeparator = ",";
        public string OutputToTextFileSeparator { get { return _OutputToTextFileSeparator; } set { _OutputToTextFileSeparator = value; } }

        /// <summary>
        /// With ShouldKeepOutputTextFileOpen, lines go to OutputTextWriter, which Run opens on
        /// OutputTextFilePath (appending) when none is set; otherwise each line is appended to the
        /// file on its own.
        /// </summary>
        public bool ShouldKeepOutputTextFileOpen { get; set; }
        public TextWriter OutputTextWriter { get; set; }
        public string OutputTextFilePath { get; set; }

        /// <summary>
        /// Failed records this run, failures in a row that repeated the message before them, and
        /// that message.
        /// </summary>
        public int ErrorCount { get; set; }
        public int RepeatedErrorCount { get; set; }
        public string PrevErrMsg { get; set; }

        private bool _AbortReported = false;

        #endregion

        #region Constructors

        public AbstractTraceableBackgroundWorkableWebStatusReportableDatabaseRunner()
        {
        }

        public AbstractTraceableBackgroundWorkableWebStatusReportableDatabaseRunner(DataProviderType webStatusDataProviderType, DatabaseType webStatusDatabaseType, string webStatusConnectionString)
        {
            this.WebStatusDataProviderType = webStatusDataProviderType;
            this.WebStatusDatabaseType = webStatusDatabaseType;
            this.WebStatusConnectionString = webStatusConnectionString;
        }

        public AbstractTraceableBackgroundWorkableWebStatusReportableDatabaseRunner(TraceSource traceSource)
            : base(traceSource)
        {
        }

        public AbstractTraceableBackgroundWorkableWebStatusReportableDatabaseRunner(BackgroundWorker backgroundWorker)
            : base(backgroundWorker)
        {
        }

        public AbstractTraceableBackgroundWorkableWebStatusReportableDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource)
            : base(backgroundWorker, traceSource)
        {
        }

        public AbstractTraceableBackgroundWorkableWebStatusReportableDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource, DataProviderType webStatusDataProviderType, DatabaseType webStatusDatabaseType, string webStatusConnectionString)
            : base(backgroundWorker, traceSource)
        {
            this.WebStatusDataProviderType = webStatusDataProviderType;
            this.WebStatusDatabaseType = webStatusDatabaseType;
            this.WebStatusConnectionString = webStatusConnectionString;
        }

        #endregion

        #region Run

        /// <summary>
        /// Runs the whole job. Nothing is thrown: a failure is reported (UpdateProcessingStatusAborted)
        /// and kept in Exception, which Run(e) then gives as e.Result; a cancel sets e.Cancel.
        /// </summary>
        public override void Run()
        {
            bool openedTextWriter = false;
            IDataReader dataReader = null;

            ExceptionOccurred = false;
            Exception = null;
            ErrorCount = 0;
            RepeatedErrorCount = 0;
            PrevErrMsg = null;
            DBManagerInputDataUpdateClosed = false;
            _AbortReported = false;
            ProgressState = new PercentCompletableProgressState();

            try
            {
                if (BatchDatabaseOptions == null && DoWorkEventArgs != null)
                {
                    BatchDatabaseOptions = DoWorkEventArgs.Argument as BatchDatabaseOptions;
                }
                if (BatchDatabaseOptions == null)
                {
                    throw new Exception(RunnerName + " - no BatchDatabaseOptions: set them or pass them as the worker's argument");
                }

                if (ShouldOutputToTextFile && ShouldKeepOutputTextFileOpen && OutputTextWriter == null)
                {
                    OutputTextWriter = new StreamWriter(OutputTextFilePath, true);
                    openedTextWriter = true;
                }

                UpdateProcessingStatus(GetWorkCount(), 0);

                if (ShouldStop)
                {
                    SignalCancelled();
                }
                else
                {
                    // The reader needs an open connection, and GetWorkCount opens and closes its own.
                    DBManagerInputData.Open();
                    dataReader = GetWorkAsDataReader();
                    ProcessRecords(dataReader);
                }
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception e)
            {
                // The completion handler tests e.Result for exactly System.Exception, so any other
                // type is wrapped.
                ExceptionOccurred = true;
                Exception = e.GetType() == typeof(Exception) ? e : new Exception(e.Message, e);

                if (!_AbortReported)
                {
                    UpdateProcessingStatusAborted(e);
                }
            }
            finally
            {
                if (dataReader != null && !dataReader.IsClosed)
                {
                    dataReader.Close();
                }

                CloseConnection(_DBManagerInputData);

                if (!DBManagerInputDataUpdateClosed)
                {
                    CloseConnection(_DBManagerInputDataUpdate);
                    DBManagerInputDataUpdateClosed = true;
                }

                if (openedTextWriter)
                {
                    OutputTextWriter.Close();
                    OutputTextWriter = null;
                }
                else if (OutputTextWriter != null)
                {
                    OutputTextWriter.Flush();
                }
            }
        }

        /// <summary>
        /// Closes the connection of a query manager this run used. A failure here is only traced,
        /// so that it does not hide the job's own result.
        /// </summary>
        private void CloseConnection(QueryManager queryManager)
        {
            try
            {
                if (queryManager != null && queryManager.Connection != null && queryManager.Connection.State != ConnectionState.Closed)
                {
                    queryManager.Connection.Close();
                }
            }
            catch (Exception e)
            {
                if (TraceSource != null)
                {
                    TraceSource.TraceEvent(TraceEventType.Warning, 0, RunnerName + " - error closing the input database: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Also notes that the abort is reported, so Run does not report it a second time.
        /// </summary>
        public override void UpdateProcessingStatusAborted(Exception e)
        {
            _AbortReported = true;
            base.UpdateProcessingStatusAborted(e);
        }

        #endregion

        #region Work

        /// <summary>
        /// The number of records GetWorkAsDataReader will give.
        /// </summary>
        public virtual int GetWorkCount()
        {
            int workCount = 0;
            try
            {
                string query = "SELECT COUNT(*) FROM " + DatabaseUtils.AsDbSpecificTableName(BatchDatabaseOptions.Table, BatchDatabaseOptions.DatabaseType) + BuildWorkWhereClause();
                workCount = DBManagerInputData.ExecuteScalarInt(CommandType.Text, query, true);
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new Exception("Error occured getting work count: " + e.Message, e);
            }
            return workCount;
        }

        /// <summary>
        /// Every column of the records of Table that the options select, on the connection Run
        /// has opened.
        /// </summary>
        public virtual IDataReader GetWorkAsDataReader()
        {
            IDataReader dataReader;
            try
            {
                string query = "SELECT * FROM " + DatabaseUtils.AsDbSpecificTableName(BatchDatabaseOptions.Table, BatchDatabaseOptions.DatabaseType) + BuildWorkWhereClause();
                dataReader = DBManagerInputData.ExecuteReader(CommandType.Text, query, false);
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new Exception("Error occured getting work: " + e.Message, e);
            }
            return dataReader;
        }

        /// <summary>
        /// The WHERE clause for NonProcessedOnly and the input filter, or "" when neither is set.
        /// </summary>
        private string BuildWorkWhereClause()
        {
            string where = "";
            if (BatchDatabaseOptions.NonProcessedOnly)
            {
                string processed = DatabaseUtils.AsDbColumnName(FIELD_NAME_PROCESSED);
                where += " (" + processed + " <> 1 OR " + processed + " IS NULL)";
            }
            if (BatchDatabaseOptions.ShouldFilterInputData)
            {
                if (where.Length > 0)
                {
                    where += " AND";
                }
                where += " (" + DatabaseUtils.AsDbColumnName(BatchDatabaseOptions.FieldFilterField) + " " + BatchDatabaseOptions.FieldFilterValue + " )";
            }
            return where.Length > 0 ? " WHERE" + where : "";
        }

        /// <summary>
        /// Hands each record to ProcessRecord and then UpdateRecord, reporting progress with the
        /// result as Data[0]. The recordId is the FieldId column (or the record's number when the
        /// reader has no such column); the record is the reader itself, valid only during the call.
        /// Returns true when every record was handled, false when cancelled.
        /// </summary>
        public virtual bool ProcessRecords(IDataReader dataReader)
        {
            bool completed = true;

            if (dataReader != null)
            {
                int idOrdinal = GetOrdinal(dataReader, BatchDatabaseOptions.FieldId);

                while (!ShouldStop && dataReader.Read())
                {
                    object recordId = idOrdinal >= 0 ? dataReader.GetValue(idOrdinal) : RecordsCompleted + 1;
                    object result = null;
                    try
                    {
                        result = ProcessRecord(recordId, dataReader);
                        if (ShouldStop)
                        {
                            break;
                        }
                        UpdateRecord(recordId, result);
                    }
                    catch (ThreadAbortException)
                    {
                        throw;
                    }
                    catch (Exception e)
                    {
                        CountRecordError(recordId, e);
                    }

                    UpdateProcessingStatus(RecordsTotal, RecordsCompleted + 1, new object[] { result });
                }
            }

            if (ShouldStop)
            {
                SignalCancelled();
                completed = false;
            }
            else
            {
                UpdateProcessingStatusFinished();
            }

            return completed;
        }

        /// <summary>
        /// Counts a failed record and reports it, or throws (ending the job) when AbortOnError is
        /// set or a count passes its maximum.
        /// </summary>
        private void CountRecordError(object recordId, Exception e)
        {
            if (BatchDatabaseOptions.AbortOnError)
            {
                throw new Exception(RunnerName + " - Error occured processing record - abort on error: " + recordId + " : " + e.Message, e);
            }

            if (PrevErrMsg == e.Message)
            {
                RepeatedErrorCount++;
            }
            else
            {
                RepeatedErrorCount = 0;
            }
            PrevErrMsg = e.Message;

            if (RepeatedErrorCount > BatchDatabaseOptions.MaxRepeatedErrorCountBeforeAbort)
            {
                throw new Exception(RunnerName + " - Error occured processing record - too many repeated errors: " + recordId + " : " + e.Message, e);
            }

            ErrorCount++;
            if (ErrorCount > BatchDatabaseOptions.MaxErrorCountBeforeAbort)
            {
                throw new Exception(RunnerName + " - Error occured processing record - too many errors: " + recordId + " : " + e.Message, e);
            }

            ProcessExceptionModule processExceptionModule = new ProcessExceptionModule();
            processExceptionModule.Exception = e;
            processExceptionModule.ExceptionMessage = "Error occured processing record: " + recordId + " : " + e.Message;
            processExceptionModule.ExceptionFatalityType = ExceptionFatalityType.NonFatal;
            processExceptionModule.ExceptionOccuranceType = RepeatedErrorCount > 0 ? ExceptionOccuranceType.Repeated : ExceptionOccuranceType.Single;
            processExceptionModule.NumberOfErrors = ErrorCount;
            processExceptionModule.NumberOfRepeatedErrors = RepeatedErrorCount;
            UpdateProcessingStatusExceptionOccurred(processExceptionModule);
        }

        /// <summary>
        /// The ordinal of the named column, or -1 when the name is empty or the reader lacks it.
        /// </summary>
        private static int GetOrdinal(IDataReader dataReader, string name)
        {
            if (!String.IsNullOrEmpty(name))
            {
                for (int i = 0; i < dataReader.FieldCount; i++)
                {
                    if (String.Equals(dataReader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Does the work for one record and returns what UpdateRecord should store.
        /// </summary>
        public abstract object ProcessRecord(object recordId, object record);

        /// <summary>
        /// Stores one result: with ShouldOutputToDatabase it sets the record's "Processed" field to
        /// 1 (FieldId names the key column); with ShouldOutputToTextFile it writes the line
        /// "recordId separator result".
        /// </summary>
        public virtual bool UpdateRecord(object recordId, object result)
        {
            if (ShouldOutputToDatabase)
            {
                QueryManager qm = DBManagerInputDataUpdate;
                string query = "UPDATE " + DatabaseUtils.AsDbSpecificTableName(BatchDatabaseOptions.Table, BatchDatabaseOptions.DatabaseType);
                query += " SET " + DatabaseUtils.AsDbColumnName(FIELD_NAME_PROCESSED) + " = 1";
                query += " WHERE " + DatabaseUtils.AsDbColumnName(BatchDatabaseOptions.FieldId) + " = " + qm.BuildQueryBodyParameterText("ID");

                qm.CreateParameters(1);
                qm.AddParameters(0, qm.BuildQueryParameterText(BatchDatabaseOptions.FieldId, "ID"), recordId);
                qm.ExecuteNonQuery(CommandType.Text, query, qm.Connection.State != ConnectionState.Open);
            }

            if (ShouldOutputToTextFile)
            {
                string line = Convert.ToString(recordId) + OutputToTextFileSeparator + Convert.ToString(result) + Environment.NewLine;
                if (ShouldKeepOutputTextFileOpen && OutputTextWriter != null)
                {
                    OutputTextWriter.Write(line);
                }
                else
                {
                    FileUtils.AppendText(OutputTextFilePath, line);
                }
            }

            return true;
        }

        #endregion
    }
}
