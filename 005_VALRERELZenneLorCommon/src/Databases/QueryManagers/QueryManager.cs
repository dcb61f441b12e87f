/*
 * Runs SQL commands through ADO.NET interfaces and turns their results into readers, scalars,
 * typed values, data sets, tables or row counts. The connection, command, parameter, adapter and
 * bulk-copy objects all come from QueryManagerFactory, chosen by ProviderType. An instance keeps
 * shared state: a connection created on first use, the most recent command and reader, an optional
 * transaction and a parameter array. Each Execute method builds a fresh command, attaches that
 * transaction and those parameters through PrepareCommand, runs it, then detaches the parameters.
 * Callers set ProviderType and ConnectionString before first using Connection, and fill Parameters
 * before executing. They either open and close the connection themselves or pass
 * shouldOpenAndClose.
 */
using System;
using System.Data;

using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Common.Core.Databases.BulkCopys;
using VALREREL.ZenneLor.Common.Core.Utils.Booleans;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace VALREREL.ZenneLor.Common.Databases.QueryManagers
{
    /// <summary>
    /// Every Execute call reassigns Command and reads the same Parameters and Transaction. Two
    /// overlapping calls on one instance therefore share and overwrite that state.
    /// </summary>
    public class QueryManager : IQueryManager, IDisposable, ICloneable
    {
        /// <summary>
        /// Set once Dispose(bool) has run, so any later Dispose call does nothing.
        /// </summary>
        private bool _disposed;
        private DatabaseType _DatabaseType;
        /// <summary>
        /// Filled lazily by the Connection getter. Dispose closes it if it is open and then
        /// disposes it.
        /// </summary>
        private IDbConnection _IDbConnection;
        /// <summary>
        /// Holds the last reader returned by ExecuteReader. It is left open for the caller and is
        /// closed only by CloseReader or Dispose.
        /// </summary>
        private IDataReader _IDataReader;
        private DataProviderType _ProviderType;
        private string _ConnectionString;
        /// <summary>
        /// Replaced by a new command on every Execute or Begin call, so it holds only the most
        /// recent one. The async End methods depend on it still being the command their Begin call
        /// made.
        /// </summary>
        private IDbCommand _IDbCommand;
        private IBulkCopy _IBulkCopy;
        /// <summary>
        /// Stays set until CommitTransaction clears it. While it is set, PrepareCommand binds it to
        /// every new command.
        /// </summary>
        private IDbTransaction _IDbTransaction;
        /// <summary>
        /// Attached to every command this instance prepares until CreateParameters or
        /// AddParameters(collection) replaces the array.
        /// </summary>
        private IDbDataParameter[] _IDbParameters;

        public DatabaseType DatabaseType
        {
            get { return _DatabaseType; }
            set { _DatabaseType = value; }
        }
        public IDbConnection Connection
        {
            get
            {
                // The connection is built on first read, from the ProviderType and
                // ConnectionString set at that moment. Changing either property later does not
                // affect a connection that already exists. Assigning null to Connection makes the
                // next read build a new one.
                if (_IDbConnection == null)
                {
                    _IDbConnection = QueryManagerFactory.GetConnection(ProviderType);
                    _IDbConnection.ConnectionString = ConnectionString;
                }

                return _IDbConnection;
            }
            set { _IDbConnection = value; }
        }
        public IDataReader DataReader
        {
            get { return _IDataReader; }
            set { _IDataReader = value; }
        }
        public DataProviderType ProviderType
        {
            get { return _ProviderType; }
            set { _ProviderType = value; }
        }
        public string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }
        public IDbCommand Command
        {
            get { return _IDbCommand; }
            set { _IDbCommand = value; }
        }
        public IBulkCopy BulkCopy
        {
            get { return _IBulkCopy; }
            set { _IBulkCopy = value; }
        }
        public IDbTransaction Transaction
        {
            get { return _IDbTransaction; }
            set { _IDbTransaction = value; }
        }
        public IDbDataParameter[] Parameters
        {
            get { return _IDbParameters; }
            set { _IDbParameters = value; }
        }
        /// <summary>
        /// With this constructor, ProviderType and ConnectionString must be set before Connection
        /// is first read, because the getter uses both.
        /// </summary>
        public QueryManager()
        {
        }

        public QueryManager(DataProviderType providerType, DatabaseType databaseType)
        {
            ProviderType = providerType;
            DatabaseType = databaseType;
        }

        public QueryManager(DataProviderType providerType, DatabaseType databaseType, string connectionString)
        {
            ProviderType = providerType;
            DatabaseType = databaseType;
            ConnectionString = connectionString;
        }
        /// <summary>
        /// Opens the connection only if it is not already open, then always makes a new command.
        /// BeginTransaction needs that command to exist, so call Open before it.
        /// </summary>
        public void Open()
        {
            if (Connection.State != ConnectionState.Open)
                Connection.Open();

            Command = QueryManagerFactory.GetCommand(ProviderType);
        }
        /// <summary>
        /// Closes only the connection. It does not close DataReader and does not commit or clear
        /// Transaction.
        /// </summary>
        public void Close()
        {
            if (Connection.State != ConnectionState.Closed)
                Connection.Close();
        }
        /// <summary>
        /// Replaces the parameter array with paramsCount new provider parameters, discarding
        /// earlier ones. It must run before AddParameters(int, string, object).
        /// </summary>
        public void CreateParameters(int paramsCount)
        {
            Parameters = QueryManagerFactory.GetParameters(ProviderType, paramsCount);
        }
        public void AddParameters(int index, string paramName, object objValue)
        {
            // An index at or past the end is ignored without error. For example, with an array of
            // 2, index 2 sets nothing. A null array throws, because Length is read first.
            if (index < Parameters.Length)
            {
                Parameters[index].ParameterName = paramName;
                Parameters[index].Value = objValue;
            }
        }
        public string BuildQueryBodyParameterText(string parameterName)
        {
            string parameter = "";
            if (this.ProviderType != DataProviderType.Teradata)
                parameter = "@" + parameterName;
            else
                parameter = "?";

            return parameter;
        }
        /// <summary>
        /// Gives the name to put on the parameter object, to pair with BuildQueryBodyParameterText.
        /// Teradata uses fieldName because its placeholders are positional; other providers use
        /// parameterName.
        /// </summary>
        public string BuildQueryParameterText(string fieldName, string parameterName)
        {
            string parameter = "";
            if (this.ProviderType != DataProviderType.Teradata)
                parameter = parameterName;
            else
                parameter = fieldName;

            return parameter;
        }
        /// <summary>
        /// Copies each source parameter into a new parameter for this provider, so the source
        /// objects are never themselves attached to this instance's commands. It replaces the whole
        /// array, so an empty collection leaves an empty array.
        /// </summary>
        public void AddParameters(IDataParameterCollection parameters)
        {
            this.Parameters = new IDbDataParameter[parameters.Count];

            for (int i = 0; i < parameters.Count; i++)
            {
                IDbDataParameter dparam = QueryManagerFactory.GetParameter(this.ProviderType);
                IDbDataParameter param = (IDbDataParameter)parameters[i];
                dparam.Direction = param.Direction;
                dparam.ParameterName = param.ParameterName;
                dparam.Precision = param.Precision;
                dparam.Scale = param.Scale;
                dparam.Size = param.Size;
                dparam.SourceColumn = param.SourceColumn;
                dparam.SourceVersion = param.SourceVersion;
                dparam.Value = param.Value;

                this.Parameters[i] = dparam;

                // The exact type test means the SQL-specific type is copied only when both objects
                // are plain SqlParameter. UdtTypeName is copied only for Udt parameters.
                if (param.GetType() == typeof(SqlParameter) && dparam.GetType() == typeof(SqlParameter))
                {
                    ((SqlParameter)dparam).SqlDbType = ((SqlParameter)param).SqlDbType;
                    if (((SqlParameter)dparam).SqlDbType == SqlDbType.Udt)
                        ((SqlParameter)dparam).UdtTypeName = ((SqlParameter)param).UdtTypeName;
                }

            }


        }


        /// <summary>
        /// The connection must be open and Command must not be null, from Open or an earlier
        /// Execute. An existing transaction is reused rather than started again. Commands made
        /// later still get it, because PrepareCommand attaches Transaction.
        /// </summary>
        public void BeginTransaction()
        {
            if (Transaction == null)
                Transaction = Connection.BeginTransaction();

            this.Command.Transaction = this._IDbTransaction;

        }
        /// <summary>
        /// Transaction is cleared even when there was none to commit. If Commit throws, the
        /// clearing step is skipped and Transaction stays set.
        /// </summary>
        public void CommitTransaction()
        {
            if (Transaction != null)
                Transaction.Commit();

            Transaction = null;
        }

        public IDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            return ExecuteReader(commandType, commandText, false);
        }
        /// <summary>
        /// A timeout of -1 keeps the provider's default, because PrepareCommand sets CommandTimeout
        /// only for values of 0 or more.
        /// </summary>
        public IDataReader ExecuteReader(CommandType commandType, string commandText, bool shouldOpenAndClose)
        {
            return ExecuteReader(commandType, commandText, -1, shouldOpenAndClose);
        }
        public IDataReader ExecuteReader(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose)
        {
            try
            {
                // Without this flag the caller must already have opened the connection. With it,
                // the connection is opened here whatever its current state.
                if (shouldOpenAndClose)
                {
                    this.Connection.Open();
                }

                Command = QueryManagerFactory.GetCommand(ProviderType);
                this.Command.Connection = this.Connection;

                this.PrepareCommand(this.Command, this.Connection, this.Transaction, commandType, commandText, this.Parameters, commandTimeout);
                // CommandBehavior.CloseConnection keeps the connection open while the reader is
                // read and closes it when the reader is closed. That is why the finally block
                // below does not close the connection after a reader is returned.
                this.DataReader = shouldOpenAndClose ? this.Command.ExecuteReader(CommandBehavior.CloseConnection) : this.Command.ExecuteReader();
                // Detaching the parameters once the reader exists lets the same parameter objects
                // be added to the next command.
                this.Command.Parameters.Clear();
            }
            catch (Exception e)
            {
                // Closes the connection even when the caller opened it. The original exception is
                // kept as the inner exception.
                if (Connection != null && Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }

                if (Command != null)
                    Command.Parameters.Clear();

                throw new Exception("Error in ExecuteNonQuery: " + e.Message, e);
            }
            finally
            {
                // This runs only when the open-and-close mode produced no reader, so a reader that
                // was returned keeps its open connection.
                if (shouldOpenAndClose && this.DataReader == null)
                {
                    if (this.Connection != null && this.Connection.State != ConnectionState.Closed)
                    {
                        this.Connection.Close();
                    }
                }
            }

            return this.DataReader;


        }
        /// <summary>
        /// Closing a reader made with shouldOpenAndClose also closes the connection. The field is
        /// not cleared, so Dispose later disposes that same reader.
        /// </summary>
        public void CloseReader()
        {
            if (this.DataReader != null)
            {
                this.DataReader.Close();
            }
        }
        /// <summary>
        /// A null array attaches nothing. An InputOutput parameter with a null Value is given
        /// DBNull.Value, so a database NULL is sent. The Contains check stops a parameter from
        /// being added twice to one command.
        /// </summary>
        private void AttachParameters(IDbCommand command, IDbDataParameter[] commandParameters)
        {
            if (commandParameters != null)
            {
                foreach (IDbDataParameter parm in commandParameters)
                {
                    if (parm.Direction == ParameterDirection.InputOutput && parm.Value == null)
                    {
                        parm.Value = DBNull.Value;
                    }

                    if (!command.Parameters.Contains(parm))
                    {
                        command.Parameters.Add(parm);
                    }
                }
            }
        }

        private void PrepareCommand(IDbCommand command, IDbConnection connection, IDbTransaction transaction, CommandType commandType, string commandText, IDbDataParameter[] commandParameters)
        {
            PrepareCommand(command, connection, transaction, commandType, commandText, commandParameters, -1);
        }
        /// <summary>
        /// A negative timeout leaves the command's default. A null transaction leaves the command's
        /// own Transaction as it was. Parameters are attached last, after the command text and type
        /// are set.
        /// </summary>
        private void PrepareCommand(IDbCommand command, IDbConnection connection, IDbTransaction transaction, CommandType commandType, string commandText, IDbDataParameter[] commandParameters, int commandTimeout)
        {
            command.Connection = connection;
            command.CommandText = commandText;
            command.CommandType = commandType;
            if (commandTimeout >= 0)
                command.CommandTimeout = commandTimeout;

            if (transaction != null)
                command.Transaction = transaction;

            this.AttachParameters(command, commandParameters);

            return;
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            return this.ExecuteNonQuery(commandType, commandText, -1);
        }
        public int ExecuteNonQuery(CommandType commandType, string commandText, int commandTimeout)
        {
            return this.ExecuteNonQuery(commandType, commandText, commandTimeout, false);
        }
        public int ExecuteNonQuery(CommandType commandType, string commandText, bool shouldOpenAndClose)
        {
            return ExecuteNonQuery(commandType, commandText, -1, shouldOpenAndClose);
        }
        /// <summary>
        /// Must be called on the same instance with the handle from ExecuteNonQueryBegin, before
        /// any other Execute call replaces Command. It returns the affected-row count. A null
        /// handle or a non-SQL command raises NotImplementedException, which the catch wraps.
        /// Parameters are detached in every case.
        /// </summary>
        public int ExecuteNonQueryEnd(IAsyncResult handle)
        {
            int count = -1;

            try
            {
                if (Command != null && handle != null && Command is SqlCommand)
                {
                    count = ((SqlCommand)Command).EndExecuteNonQuery(handle);
                }
                else
                {
                    throw new NotImplementedException("Async calls to non-SQL databases are not yet supported.");
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error in ExecuteDataTableEnd: " + e.Message, e);
            }
            finally
            {
                handle = null;

                if (Command != null && Command.Parameters != null)
                    Command.Parameters.Clear();
            }

            return count;
        }
        /// <summary>
        /// The connection is not opened here, so it must already be open. Only SqlCommand supports
        /// the async path; other providers throw. On failure the connection is closed and the
        /// parameters are detached before the wrapped exception is thrown.
        /// </summary>
        public IAsyncResult ExecuteNonQueryBegin(CommandType commandType, string commandText, int commandTimeout)
        {
            IAsyncResult handle = null;

            try
            {

                Command = QueryManagerFactory.GetCommand(ProviderType);
                this.PrepareCommand(Command, Connection, Transaction, commandType, commandText, Parameters, commandTimeout);

                if (Command is SqlCommand)
                {
                    handle = ((SqlCommand)Command).BeginExecuteNonQuery();
                }
                else
                {
                    throw new NotImplementedException("Async calls to non-SQL databases are not yet supported.");
                }



            }
            catch (Exception e)
            {
                if (Connection != null)
                    Connection.Close();

                if (Command != null && Command.Parameters != null)
                    Command.Parameters.Clear();

                handle = null;

                throw new Exception("Error in ExecuteNonQueryBegin: " + e.Message, e);
            }

            return handle;
        }
        /// <summary>
        /// Starts an async reader on a SqlCommand against an already open connection. Finish it
        /// with ExecuteDataTableEnd on this same instance.
        /// </summary>
        public IAsyncResult ExecuteDataTableBegin(CommandType commandType, string commandText, int commandTimeout)
        {
            IAsyncResult handle = null;

            try
            {

                Command = QueryManagerFactory.GetCommand(ProviderType);
                this.PrepareCommand(Command, Connection, Transaction, commandType, commandText, Parameters, commandTimeout);

                if (Command is SqlCommand)
                {
                    handle = ((SqlCommand)Command).BeginExecuteReader();
                }
                else
                {
                    throw new NotImplementedException("Async calls to non-SQL databases are not yet supported.");
                }



            }
            catch (Exception e)
            {
                if (Connection != null)
                    Connection.Close();

                if (Command != null && Command.Parameters != null)
                    Command.Parameters.Clear();

                handle = null;

                throw new Exception("Error in ExecuteDataTableBegin: " + e.Message, e);
            }

            return handle;
        }
        /// <summary>
        /// Loads every row of the reader into a new DataTable. A null handle or a non-SQL command
        /// throws NotImplementedException directly, because that branch is outside the try block
        /// and is not wrapped.
        /// </summary>
        public DataTable ExecuteDataTableEnd(IAsyncResult handle)
        {
            DataTable dt = new DataTable();
            SqlDataReader dataReader = null;

            if (Command != null && handle != null && Command is SqlCommand)
            {
                try
                {
                    dataReader = ((SqlCommand)Command).EndExecuteReader(handle);
                    dt.Load(dataReader);
                }
                catch (Exception e)
                {
                    throw new Exception("Error in ExecuteDataTableEnd: " + e.Message, e);
                }
                finally
                {
                    handle = null;

                    if (Command != null && Command.Parameters != null)
                        Command.Parameters.Clear();
                }
            }
            else
            {
                throw new NotImplementedException("Async calls to non-SQL databases are not yet supported.");
            }

            return dt;
        }

        /// <summary>
        /// Runs each piece between lines holding only "go" or "GO" separately and adds up their
        /// counts. Each piece gets the same Parameters again. With shouldOpenAndClose, the
        /// connection is opened and closed once per piece.
        /// </summary>
        public int ExecuteNonQueryBatch(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose)
        {
            int count = 0;
            // Multiline makes ^ and $ match at each line, so a separator is a whole line of just
            // go or GO with optional spaces or tabs, plus an optional \r. For example, "A\nGO\nB"
            // splits into "A\n" and "\nB". Mixed case such as "Go" does not split.
            string[] queries = Regex.Split(commandText, @"^[ \t]*(?:go|GO)[ \t]*\r?$", RegexOptions.Multiline);
            foreach (string query in queries)
            {
                // Pieces that are empty or only whitespace, such as text before a leading GO, are
                // skipped and add nothing to the count.
                if (query.Trim().Length > 0)
                    count += ExecuteNonQuery(commandType, query, commandTimeout, shouldOpenAndClose);
            }

            return count;
        }

        /// <summary>
        /// This is the shared body behind every ExecuteNonQuery overload and each batch piece. It
        /// returns the count reported by the provider's ExecuteNonQuery.
        /// </summary>
        public int ExecuteNonQuery(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose)
        {
            int numberOfRowsReturned = -1;
            try
            {

                if (shouldOpenAndClose)
                {
                    // Without the flag the connection must already be open, for example through
                    // Open.
                    this.Connection.Open();
                }
                Command = QueryManagerFactory.GetCommand(ProviderType);
                this.PrepareCommand(Command, Connection, Transaction, commandType, commandText, Parameters, commandTimeout);
                numberOfRowsReturned = Command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // On failure the connection is closed even if the caller opened it, and the
                // exception is wrapped with the original kept as inner.
                if (Connection != null && Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }

                throw new Exception("Error in ExecuteNonQuery: " + e.Message, e);
            }
            finally
            {
                // Runs on success and on failure, so the parameters are free for the next command
                // either way; a connection that failed to open has made no command.
                if (Command != null && Command.Parameters != null)
                    Command.Parameters.Clear();
                // In open-and-close mode the connection is closed after each call, whether it
                // succeeded or failed.
                if (shouldOpenAndClose)
                {
                    if (this.Connection != null && this.Connection.State != ConnectionState.Closed)
                    {
                        this.Connection.Close();
                    }
                }
            }

            return numberOfRowsReturned;
        }

        public double ExecuteScalarDouble(CommandType commandType, string commandText)
        {
            return ExecuteScalarDouble(commandType, commandText, false);
        }
        public double ExecuteScalarDouble(CommandType commandType, string commandText, bool shouldOpenAndClose)
        {
            return ExecuteScalarDouble(commandType, commandText, -1, shouldOpenAndClose);
        }
        /// <summary>
        /// Returns -1 when the query yields no row or a NULL, so a real value of -1 cannot be told
        /// apart from those cases. A value that NumberUtils.IsDouble rejects throws.
        /// </summary>
        public double ExecuteScalarDouble(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose)
        {
            double retVal = -1;
            object databaseObject = ExecuteScalar(commandType, commandText, commandTimeout, shouldOpenAndClose);

            if (databaseObject != null && databaseObject != DBNull.Value)
            {
                if (NumberUtils.IsDouble(databaseObject))
                {
                    retVal = Convert.ToDouble(databaseObject);
                }
                else
                {
                    throw new Exception("ExecuteScalarDouble error: databaseObject is not an int");
                }
            }

            return retVal;
        }
        public int ExecuteScalarInt(CommandType commandType, string commandText)
        {
            return ExecuteScalarInt(commandType, commandText, false);
        }
        public int ExecuteScalarInt(CommandType commandType, string commandText, bool shouldOpenAndClose)
        {
            return ExecuteScalarInt(commandType, commandText, -1, shouldOpenAndClose);
        }
        /// <summary>
        /// Returns -1 for no row or NULL. Otherwise the value must pass NumberUtils.IsInt before
        /// Convert.ToInt32 runs, or an exception is thrown.
        /// </summary>
        public int ExecuteScalarInt(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose)
        {
            int retVal = -1;
            object databaseObject = ExecuteScalar(commandType, commandText, commandTimeout, shouldOpenAndClose);

            if (databaseObject != null && databaseObject != DBNull.Value)
            {
                if (NumberUtils.IsInt(databaseObject))
                {
                    retVal = Convert.ToInt32(databaseObject);
                }
                else
                {
                    throw new Exception("ExecuteScalarInt error: databaseObject is not an int");
                }
            }

            return retVal;
        }
        public DateTime ExecuteScalarDateTime(CommandType commandType, string commandText)
        {
            return ExecuteScalarDateTime(commandType, commandText, false);
        }
        public DateTime ExecuteScalarDateTime(CommandType commandType, string commandText, bool shouldOpenAndClose)
        {
            return ExecuteScalarDateTime(commandType, commandText, -1, shouldOpenAndClose);
        }
        /// <summary>
        /// DateTime(1, 1, 1) is DateTime.MinValue and marks no row or NULL. A value that
        /// Convert.ToDateTime cannot handle throws from that call.
        /// </summary>
        public DateTime ExecuteScalarDateTime(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose)
        {
            DateTime retVal = new DateTime(1, 1, 1);

            object databaseObject = ExecuteScalar(commandType, commandText, commandTimeout, shouldOpenAndClose);
            if (databaseObject != null && databaseObject != DBNull.Value)
            {
                retVal = Convert.ToDateTime(databaseObject);
            }

            return retVal;
        }

        public string ExecuteScalarString(CommandType commandType, string commandText)
        {
            return ExecuteScalarString(commandType, commandText, false);
        }
        public string ExecuteScalarString(CommandType commandType, string commandText, bool shouldOpenAndClose)
        {
            return ExecuteScalarString(commandType, commandText, -1, shouldOpenAndClose);
        }
        /// <summary>
        /// Returns null for no row or NULL. Any other value is turned into text by
        /// Convert.ToString.
        /// </summary>
        public string ExecuteScalarString(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose)
        {
            string retVal = null;

            object databaseObject = ExecuteScalar(commandType, commandText, commandTimeout, shouldOpenAndClose);
            if (databaseObject != null && databaseObject != DBNull.Value)
            {
                retVal = Convert.ToString(databaseObject);
            }

            return retVal;
        }

        public bool ExecuteScalarBool(CommandType commandType, string commandText)
        {
            return ExecuteScalarBool(commandType, commandText, false);
        }
        public bool ExecuteScalarBool(CommandType commandType, string commandText, bool shouldOpenAndClose)
        {
            return ExecuteScalarBool(commandType, commandText, -1, shouldOpenAndClose);
        }
        /// <summary>
        /// Returns false for no row or NULL, so a stored false cannot be told apart from those
        /// cases. Other values must pass BooleanUtils.IsBoolean or an exception is thrown.
        /// </summary>
        public bool ExecuteScalarBool(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose)
        {
            bool retVal = false;
            object databaseObject = ExecuteScalar(commandType, commandText, commandTimeout, shouldOpenAndClose);

            if (databaseObject != null && databaseObject != DBNull.Value)
            {
                if (BooleanUtils.IsBoolean(databaseObject))
                {
                    retVal = Convert.ToBoolean(databaseObject);
                }
                else
                {
                    throw new Exception("ExecuteScalarBool error: databaseObject is not a bool");
                }
            }

            return retVal;
        }


        public object ExecuteScalar(CommandType commandType, string commandText)
        {
            return ExecuteScalar(commandType, commandText, false);
        }
        public object ExecuteScalar(CommandType commandType, string commandText, bool shouldOpenAndClose)
        {
            return ExecuteScalar(commandType, commandText, -1, shouldOpenAndClose);
        }
        /// <summary>
        /// As ADO.NET defines it, ExecuteScalar gives the first column of the first row, null when
        /// there is no row and DBNull.Value for a NULL. The typed wrappers above test for both.
        /// </summary>
        public object ExecuteScalar(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose)
        {
            object retObj = null;

            try
            {
                if (shouldOpenAndClose)
                {
                    Connection.Open();
                }
                Command = QueryManagerFactory.GetCommand(ProviderType);
                PrepareCommand(Command, Connection, Transaction, commandType, commandText, Parameters, commandTimeout);
                retObj = Command.ExecuteScalar();
                // Parameters are detached here after success. On failure the catch closes the
                // connection, detaches them and wraps the exception.
                Command.Parameters.Clear();
            }
            catch (Exception e)
            {
                if (Connection != null && Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }

                if (Command != null)
                    Command.Parameters.Clear();

                throw new Exception("Error in ExecuteScalar: " + e.Message, e);
            }
            finally
            {
                // In open-and-close mode the connection is closed here on success. On failure the
                // catch has already closed it.
                if (shouldOpenAndClose)
                {
                    if (this.Connection != null && this.Connection.State != ConnectionState.Closed)
                    {
                        this.Connection.Close();
                    }
                }
            }
            return retObj;

        }

        public DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            return ExecuteDataSet(commandType, commandText, false);
        }
        public DataSet ExecuteDataSet(CommandType commandType, string commandText, bool shouldOpenAndClose)
        {
            return ExecuteDataSet(commandType, commandText, -1, shouldOpenAndClose);
        }
        /// <summary>
        /// Fills a new DataSet through the provider's data adapter, using the prepared command as
        /// the select command, with one table per result set.
        /// </summary>
        public DataSet ExecuteDataSet(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose)
        {
            DataSet dataSet = null;

            try
            {
                if (shouldOpenAndClose)
                {
                    Connection.Open();
                }
                Command = QueryManagerFactory.GetCommand(ProviderType);
                PrepareCommand(Command, Connection, Transaction, commandType, commandText, Parameters, commandTimeout);

                IDbDataAdapter adapter = QueryManagerFactory.GetDataAdapter(ProviderType);
                adapter.SelectCommand = Command;

                dataSet = new DataSet();

                adapter.Fill(dataSet);

                // Parameters are detached only after Fill has finished, because the adapter runs
                // the command inside Fill.
                Command.Parameters.Clear();
            }
            catch (Exception e)
            {
                if (Connection != null && Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }

                if (Command != null)
                    Command.Parameters.Clear();

                throw new Exception("Error in ExecuteDataSet: " + e.Message, e);
            }

            finally
            {
                if (shouldOpenAndClose)
                {
                    if (this.Connection != null && this.Connection.State != ConnectionState.Closed)
                    {
                        this.Connection.Close();
                    }
                }
            }

            return dataSet;
        }

        public DataTable ExecuteDataTable(CommandType commandType, string commandText)
        {
            return ExecuteDataTable(commandType, commandText, false);
        }
        public DataTable ExecuteDataTable(CommandType commandType, string commandText, bool shouldOpenAndClose)
        {
            return ExecuteDataTable(commandType, commandText, -1, shouldOpenAndClose);
        }
        /// <summary>
        /// Returns the first table, or null when the command produced no result set. Errors are
        /// wrapped twice, so the message reads "Error in ExecuteDataTable: Error in ExecuteDataSet:
        /// ...".
        /// </summary>
        public DataTable ExecuteDataTable(CommandType commandType, string commandText, int commnadTimeout, bool shouldOpenAndClose)
        {
            DataTable dataTable = null;

            try
            {
                DataSet dataSet = ExecuteDataSet(commandType, commandText, commnadTimeout, shouldOpenAndClose);
                if (dataSet.Tables.Count > 0)
                {
                    dataTable = dataSet.Tables[0];
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error in ExecuteDataTable: " + e.Message, e);
            }

            return dataTable;
        }

        public void InsertDataRow(DataRow dataRow, string tableName)
        {
            this.InsertDataRow(dataRow, tableName, false);
        }
        public void InsertDataRow(DataRow dataRow, string tableName, bool shouldOpenAndClose)
        {

            try
            {
                if (shouldOpenAndClose)
                {
                    this.Connection.Open();
                }

                string v = "";
                string sqlParameterNames = "";
                // This replaces the instance's Parameters. The column parameters stay attached to
                // later commands until the array is replaced again.
                this.CreateParameters(dataRow.Table.Columns.Count);

                for (int i = 0; i < dataRow.Table.Columns.Count; i++)
                {
                    string colName = dataRow.Table.Columns[i].ColumnName;

                    if (i > 0)
                    {
                        v += ",";
                        sqlParameterNames += ",";
                    }

                    v += colName;
                    sqlParameterNames += "@" + colName;
                    this.AddParameters(i, "@" + colName, dataRow[colName]);
                }

                string sql = "INSERT INTO [" + (tableName ?? "").Replace("]", "]]") + "] ";
                sql += "(" + v + ") ";
                sql += " VALUES ";
                sql += "(" + sqlParameterNames + ");";
                // Passes shouldOpenAndClose as false, so it runs on the connection opened above or
                // by the caller. Closing is left to this method's finally block.
                this.ExecuteNonQuery(CommandType.Text, sql);

            }
            catch (Exception e)
            {
                // The inner ExecuteNonQuery has already wrapped its error, so failures here are
                // wrapped twice.
                if (Connection != null && Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }

                throw new Exception("Error in InsertDataRow: " + e.Message, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    if (this.Connection != null && this.Connection.State != ConnectionState.Closed)
                    {
                        this.Connection.Close();
                    }
                }
            }
        }

        #region ICloneable Members

        /// <summary>
        /// The interface form returns the typed Clone below.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Copies only ProviderType, DatabaseType and ConnectionString. The clone builds its own
        /// connection on first use and starts with no command, reader, transaction or parameters.
        /// </summary>
        public QueryManager Clone()
        {
            return new QueryManager(this.ProviderType, this.DatabaseType, this.ConnectionString);
        }
        #endregion

        /// <summary>
        /// When disposing is true, the reader, command, transaction and connection are disposed in
        /// that order, with the connection closed first if it is open, and the bulk copy is closed.
        /// From the finalizer, where disposing is false, none of these objects are touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    if (this._IDataReader != null)
                    {
                        this._IDataReader.Dispose();
                    }

                    if (this._IDbCommand != null)
                    {
                        this._IDbCommand.Dispose();
                    }

                    if (this._IDbTransaction != null)
                    {
                        this._IDbTransaction.Dispose();
                    }

                    if (this._IDbConnection != null)
                    {
                        if (this._IDbConnection.State != ConnectionState.Closed)
                            this._IDbConnection.Close();

                        this._IDbConnection.Dispose();
                    }

                    if (this._IBulkCopy != null)
                    {
                        this._IBulkCopy.Close();
                    }
                }

                // References are cleared in both paths. Setting _disposed makes any repeat call a
                // no-op.
                this._IBulkCopy = null;
                this._IDataReader = null;
                this._IDbCommand = null;
                this._IDbConnection = null;
                this._IDbParameters = null;
                this._IDbTransaction = null;
                this._disposed = true;
            }
        }
        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources
            this.Dispose(true);

            // Tell the garbage collector that the object doesn't require any
            // cleanup when collected since Dispose was called explicitly.
            GC.SuppressFinalize(this);
        }

        // Destructor
        ~QueryManager()
        {
            // Call Dispose with false.  Since we're in the
            // destructor call, the managed resources will be
            // disposed of anyway.
            Dispose(false);
        }

    }
}
