using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases;

using VALREREL.ZenneLor.Common.Databases.DataTypes;
using VALREREL.ZenneLor.Common.Utils.Files;

using VALREREL.ZenneLor.Common.Databases.Excel;
using VALREREL.ZenneLor.Common.Databases.DatabaseHelpers;

using VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters;

using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;

namespace VALREREL.ZenneLor.Common.Databases.OleDb
{
    public class OleDbUtils
    {
        // Database
        public static bool DeleteTable(string database, string tableName)
        {
            try
            {
                // GetConnection throws if the file is missing, so that case reaches the caller
                // wrapped in the removal message.
                return DeleteTable(GetConnection(database), tableName, true);
            }
            catch (System.Exception e)
            {
                string msg = "Error removing table from database: " + e.Message;
                throw new Exception(msg, e);
            }
        }

        /// <summary>
        /// When shouldOpenAndClose is false, the caller owns the connection and it must already be
        /// open. This pattern holds for every method here that takes the flag. Close is called in
        /// both catch and finally, and closing an already closed connection does nothing, so the
        /// repeat is harmless.
        /// </summary>
        public static bool DeleteTable(OleDbConnection conn, string tableName, bool shouldOpenAndClose)
        {
            bool ret = false;
            string sql = null;

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                // The table name is bracketed so names with spaces can be dropped.
                sql = "DROP TABLE [" + tableName + "] ";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.ExecuteNonQuery();
                ret = true;
            }
            catch (System.Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
                string msg = "Error removing table from database: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }
            return ret;
        }

        public static void AddColumnsToDatabase(string database, string tableName, string[] outputColumns)
        {
            try
            {

                for (int outputColumnIndex = 0; outputColumnIndex < outputColumns.Length; outputColumnIndex++)
                {
                    string outputColumn = outputColumns[outputColumnIndex];
                    
                    bool isNew = true;
                    // The existing names are re-read on every pass, so a column added earlier in
                    // this loop counts as existing. A name repeated in outputColumns is therefore
                    // added only once.
                    ArrayList existingOutputColumns = GetFieldNames(database, tableName);
                    for (int existingOutputColumnIndex = 0; existingOutputColumnIndex < existingOutputColumns.Count; existingOutputColumnIndex++)
                    {
                        // The comparison ignores case, so "Total" matches an existing "TOTAL".
                        if (outputColumn.ToLower().Equals(((string)existingOutputColumns[existingOutputColumnIndex]).ToLower()))
                        {
                            isNew = false;
                        }
                    }

                    if (isNew)
                    {
                        AddColumnToDatabase(database, tableName, outputColumn);
                    }

                }
            }
            catch (System.Exception e)
            {
                string msg = "Error adding columns to database: " + e.Message;
                throw new Exception(msg, e);
            }



        }

        public static bool CreateTableCopy(string database, string inputTable, string outputTable, ArrayList skipFields)
        {
            bool ret = false;

            try
            {
                ret = CreateTableCopy(GetConnection(database), inputTable, outputTable, skipFields, true); 

            }
            catch (System.Exception e)
            {
                throw new Exception("Error adding appending table data: " + e.Message, e);
            }

            return ret;
        }

        public static bool CreateTableCopy(OleDbConnection conn, string inputTable, string outputTable, ArrayList skipFields, bool shouldOpenAndClose)
        {
            bool ret = false;

            try
            {

                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                DataTable dataTable = GetTableAsDataTable(conn, inputTable, false);
                if (TableExists(conn, outputTable, false))
                {
                    throw new Exception("Error creating table copy: table already exists - " + outputTable);
                }

            }
            catch (System.Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
                throw new Exception("Error creating table copy: " + e.Message, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }
            return ret;
        }

        public static bool AppendTableData(string database, string inputTable, string outputTable, ArrayList skipFields)
        {
            try
            {
                return AppendTableData(GetConnection(database), inputTable, outputTable, skipFields, true);
            }
            catch (System.Exception e)
            {
                throw new Exception("Error adding appending table data: " + e.Message, e);
            }
        }

        /// <summary>
        /// Copies every row of inputTable into outputTable, leaving out the columns named in
        /// skipFields. The output table must already have the remaining columns.
        /// </summary>
        public static bool AppendTableData(OleDbConnection conn, string inputTable, string outputTable, ArrayList skipFields, bool shouldOpenAndClose)
        {
            bool ret = false;

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                // The whole input table is loaded into memory before any row is written.
                DataTable dataTable = GetTableAsDataTable(conn, inputTable, false);

                for (int index = 0; index < dataTable.Rows.Count; index++)
                {
                    // Each row is inserted as its own statement with no transaction around them,
                    // so a failure part way leaves the rows already appended in place.
                    DataRow dataRow = dataTable.Rows[index];
                    // don't open and close the connection for each one
                    InsertRow(conn, outputTable, dataRow, skipFields, false);
                }

                ret = true;
            }
            catch (System.Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
                throw new Exception("Error adding appending table data: " + e.Message, e);

            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }

            return ret;
        }

        public static bool AddColumnsFromDataTable(string database, string tableName, DataTable dataTable)
        {
            bool ret = false;
            try
            {

                ret = AddColumnsFromDataTable(GetConnection(database), tableName, dataTable, true);

            }
            catch (System.Exception e)
            {
                throw new Exception("Error adding appending table data: " + e.Message, e);

            }
            return ret;

        }

        public static bool AddColumnsFromDataTable(OleDbConnection conn, string tableName, DataTable dataTable, bool shouldOpenAndClose)
        {
            return AddColumnsFromDataTable(conn, tableName, dataTable, null, shouldOpenAndClose);
        }

        public static bool AddColumnsFromDataTable(string database, string tableName, DataTable dataTable, ArrayList skipFields)
        {
            bool ret = false;

            try
            {

                ret = AddColumnsFromDataTable(GetConnection(database), tableName, dataTable, skipFields, true);
            }
            catch (System.Exception e)
            {
                throw new Exception("Error adding appending table data: " + e.Message, e);

            }
            return ret;
        }

        /// <summary>
        /// Adds a column to tableName for each DataTable column not listed in skipFields, typed
        /// from the column's .NET type. Columns that already exist are left alone.
        /// </summary>
        public static bool AddColumnsFromDataTable(OleDbConnection conn, string tableName, DataTable dataTable, ArrayList skipFields, bool shouldOpenAndClose)
        {
            bool ret = false;

            try
            {
                DataColumnCollection columns = dataTable.Columns;
                for (int index = 0; index < columns.Count; index++)
                {

                    DataColumn column = columns[index];
                    if (skipFields != null)
                    {
                        // ArrayList.Contains uses string equality, so skip names must match the
                        // DataTable column names exactly, including case.
                        if (!skipFields.Contains(column.ColumnName))
                        {
                            // The flag is passed down to each column add, so with true the
                            // connection is opened and closed once per column.
                            AddColumnToDatabase(conn, tableName, column.ColumnName, column.DataType, shouldOpenAndClose);
                        }
                    }
                    else
                    {
                        AddColumnToDatabase(conn, tableName, column.ColumnName, column.DataType, shouldOpenAndClose);
                    }
                }

                ret = true;
            }
            catch (System.Exception e)
            {
                throw new Exception("Error adding columns to output database: " + e.Message, e);

            }
            return ret;
        }

        public static bool AddColumnToDatabase(string database, string tableName, string outputVariable)
        {
            bool ret = false;
            try
            {

                ret = AddColumnToDatabase(GetConnection(database), tableName, outputVariable, true);
            }
            catch (System.Exception e)
            {
                throw new Exception("Error adding appending table data: " + e.Message, e);

            }
            return ret;

        }

        public static bool AddColumnToDatabase(OleDbConnection conn, string tableName, string outputVariable, bool shouldOpenAndClose)
        {
            bool ret = false;

            string sql = "";

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                // Unlike the typed overload, this one does not check whether the column exists, so
                // adding an existing name makes the provider fail. Every column it adds has type
                // text.
                sql = "ALTER TABLE [" + tableName + "] ADD  " + outputVariable + " text;";

                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.ExecuteNonQuery();

                ret = true;
            }
            catch (System.Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
                string msg = "Error adding columns to output database: " + e.Message;
                throw new Exception(msg, e);

            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }

            return ret;
        }

        public static bool AddColumnToDatabase(string database, string tableName, string columnName, Type columnType)
        {
            return AddColumnToDatabase(database, tableName, columnName, DatabaseTypeUtils.GetOleDbDbType(columnType));
        }

        public static bool AddColumnToDatabase(string database, string tableName, string columnName, string columnType)
        {
            bool ret = false;
            try
            {

                ret = AddColumnToDatabase(GetConnection(database), tableName, columnName, columnType, true);
            }
            catch (System.Exception e)
            {
                throw new Exception("Error adding appending table data: " + e.Message, e);

            }
            return ret;

        }


        public static bool AddColumnToDatabase(OleDbConnection conn, string tableName, string columnName, Type columnType, bool shouldOpenAndClose)
        {
            return AddColumnToDatabase(conn, tableName, columnName, DatabaseTypeUtils.GetOleDbDbType(columnType), shouldOpenAndClose);
        }

        public static bool AddColumnToDatabase(OleDbConnection conn, string tableName, string columnName, string columnType, bool shouldOpenAndClose)
        {
            bool ret = false;

            string sql = "";

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                // If the column already exists, nothing is run and the method returns false
                // instead of throwing, so callers can add the same columns repeatedly.
                if (!IsColumn(conn, tableName, columnName, false))
                {
                    sql = "ALTER TABLE [" + tableName + "] ADD [" + columnName + "] " + columnType + ";";

                    OleDbCommand cmd = new OleDbCommand(sql, conn);
                    cmd.ExecuteNonQuery();

                    ret = true;
                }

            }
            catch (System.Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
                string msg = "Error adding columns to output database: " + e.Message;
                throw new Exception(msg, e);

            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }

            return ret;
        }

        public static bool DoUpdate(string database, string sql, string[][] parameterValues)
        {
            bool ret;

            OleDbConnection conn = null;
            try
            {
                conn = GetConnection(database);
                // The connection is opened here and closed in finally, whatever the outcome.
                conn.Open();

                OleDbCommand cmd = new OleDbCommand(sql, conn);
                for (int i = 0; i < parameterValues.Length; i++)
                {
                    string[] pair = parameterValues[i];
                    string column = pair[0];
                    string value = pair[1];
                    // OLE DB binds these parameters by position, so the order of the pairs must
                    // match the order of the "?" placeholders in sql. The first element of each
                    // pair only names the parameter. Every value is passed as a string and the
                    // provider converts it to the column type.
                    cmd.Parameters.Add(new OleDbParameter(column, value));
                }
                cmd.ExecuteNonQuery();
                ret = true;

            }
            catch (System.Exception e)
            {
                if (conn != null)
                {
                    conn.Close();
                }
                string msg = "Error DoUpdate: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return ret;
        }

        public static DataTable DoSelectRows(string database, OleDbCommand cmd)
        {
            return DoSelectRows(GetConnection(database), cmd, true);
        }

        public static int DoSelectMaxId(string database, string table)
        {
            int max = -1;

            try
            {
                max = DoSelectMaxId(GetConnection(database), table, true);
            }
            catch (System.Exception e)
            {
                string msg = "Error getting max: " + e.Message;
                throw new Exception(msg, e);
            }
            return max;
        }

        public static int DoSelectMaxId(OleDbConnection conn, string table, bool shouldOpenAndClose)
        {
            int max = -1;

            try
            {
                // No connection is given here. DoSelectScalar attaches one before the command
                // runs.
                OleDbCommand cmd = new OleDbCommand("SELECT MAX(ID) FROM " + table);
                // SELECT MAX(ID) on an empty table returns DBNull, which Convert.ToInt32 cannot
                // convert, so an empty table ends in the wrapped exception rather than a number.
                // The table must have a column named ID.
                max = Convert.ToInt32(DoSelectScalar(conn, cmd, shouldOpenAndClose));
            }
            catch (System.Exception e)
            {
                string msg = "Error getting max: " + e.Message;
                throw new Exception(msg, e);
            }
            return max;
        }

        public static object DoSelectScalar(string database, OleDbCommand cmd)
        {
            return DoSelectScalar(GetConnection(database), cmd, true);
        }

        public static object DoSelectScalar(OleDbConnection conn, OleDbCommand cmd, bool shouldOpenAndClose)
        {
            object ret = null;
            try
            {

                if (shouldOpenAndClose)
                {
                    conn.Open();
                }
                // The command is bound to conn here, so callers can build it without a connection.
                cmd.Connection = conn;
                ret = cmd.ExecuteScalar();
            }
            catch (System.Exception e)
            {
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
                string msg = "Error getting scalar: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
            }
            return ret;
        }

        public static DataTable DoSelectRows(OleDbConnection conn, OleDbCommand cmd, bool shouldOpenAndClose)
        {
            DataTable ret;

            try
            {

                if (shouldOpenAndClose)
                {
                    conn.Open();
                }
                // The adapter would open a closed connection itself, but it is opened above so the
                // caller's flag decides who owns it.
                cmd.Connection = conn;
                ret = new DataTable();
                OleDbDataAdapter da = new OleDbDataAdapter();
                da.SelectCommand = cmd;
                da.Fill(ret);
            }
            catch (System.Exception e)
            {
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
                string msg = "Error getting rows as datatable: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
            }

            return ret;
        }

        // Queries

        public static void DoInsert(string database, OleDbCommand cmd)
        {
            // DoInsert, DoDelete, DoUpdate and DoNonQuery differ only in name. Each opens and
            // closes its own connection for a single statement.
            DoNonQuery(GetConnection(database), cmd, true);
        }

        public static void DoDelete(string database, OleDbCommand cmd)
        {
            DoNonQuery(GetConnection(database), cmd, true);
        }

        public static void DoUpdate(string database, OleDbCommand cmd)
        {
            DoNonQuery(GetConnection(database), cmd, true);
        }

        public static void DoNonQuery(string database, OleDbCommand cmd)
        {
            DoNonQuery(GetConnection(database), cmd, true);
        }

        public static void DoNonQuery(OleDbConnection conn, OleDbCommand cmd, bool shouldOpenAndClose)
        {

            try
            {

                if (shouldOpenAndClose)
                {
                    conn.Open();
                }
                // The command is bound to conn here, so callers can build it without a connection.
                cmd.Connection = conn;
                cmd.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
                string msg = "Error doing nonquery: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
            }

        }

        public static DataTable GetTableAsDataTable(string database, string tableName)
        {
            DataTable ret = null;

            try
            {
                // The existence check opens and closes its own connection, and the read below
                // opens a second one.
                if (TableExists(database, tableName))
                {
                    ret = GetTableAsDataTable(GetConnection(database), tableName, true);
                }
                else
                {
                    throw new Exception("Table does not exist - " + tableName);
                }
            }
            catch (System.Exception e)
            {
                string msg = "Error getting table as datatable: " + e.Message;
                throw new Exception(msg, e);
            }

            return ret;
        }

        public static DataTable GetTableAsDataTable(OleDbConnection conn, string tableName, bool shouldOpenAndClose)
        {
            DataTable ret;

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                // The caller must pass an open connection when shouldOpenAndClose is false,
                // because the existence check, field listing and fill all run on it.
                if (TableExists(conn, tableName, false))
                {
                    ArrayList fieldNames = GetFieldNames(conn, tableName, false);
                    string fields = "";
                    for (int i = 0; i < fieldNames.Count; i++)
                    {
                        if (i > 0)
                        {
                            fields += ", ";
                        }
                        // Field names are bracketed so that names with spaces or reserved words
                        // still form valid SQL.
                        fields += "[" + (string)fieldNames[i] + "]";
                    }
                    string sql = "SELECT " + fields + " FROM " + tableName;
                    OleDbCommand cmd = new OleDbCommand(sql, conn);
                    ret = new DataTable();
                    OleDbDataAdapter da = new OleDbDataAdapter();
                    da.SelectCommand = cmd;
                    da.Fill(ret);
                }
                else
                {
                    throw new Exception("Table does not exist - " + tableName);
                }
            }
            catch (System.Exception e)
            {
                if ((shouldOpenAndClose)&&(conn!=null))
                {
                    conn.Close();
                }
                string msg = "Error getting table as datatable: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
            }
            return ret;
        }

        public static bool CreateDatabaseFromDataTable(string database, string tableName, DataTable dataTable, BackgroundWorker worker)
        {
            bool ret = false;

            OleDbConnection conn = null;
            try
            {

            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return ret;
        }

        /// <summary>
        /// Gets a dbf based on a PATH, returns everything from the DBF
        /// </summary>
        /// <param name="database">the PATH to the folder holding the dbf file</param>
        /// <param name="tableName">the dbf file name</param>
        /// <returns>A datatable</returns>
        public static DataTable GetDBFAsDataTable(string database, string tableName)
        {
            return GetDBFAsDataTable(database, tableName, null);
        }

        /// <summary>
        /// Gets a dbf based on a PATH and some fields, returns the requested fields from the DBF
        /// </summary>
        /// <param name="database">the PATH to the folder holding the dbf file</param>
        /// <param name="tableName">the dbf file name</param>
        /// <param name="fields">"Fields requested to be returned</param>
        /// <returns>A datatable</returns>
        public static DataTable GetDBFAsDataTable(string database, string tableName, string fields)
        {


            DataTable ret = null;
            OleDbConnection conn = null;
            try
            {
                if (FileUtils.FileExists(database + tableName))
                {
                    OleDbDataAdapter da = null;
                    // Jet reads dBASE files by treating the folder as the database and each file
                    // as a table, so Data Source is the folder and the file name goes in the FROM
                    // clause. The existence check above joins the two strings directly, so
                    // database must already end with a path separator, as in a folder path ending
                    // in a separator followed by "stats.dbf".
                    string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + database + ";Extended Properties=dBASE IV;User ID=Admin;Password=;";

                    conn = new OleDbConnection(connectionString);

                    conn.Open();

                    if ((fields == null) || (fields == ""))
                    {
                        // This is the default column list when no fields are requested. Every
                        // listed column must exist in the file, or the SELECT fails.
                        fields = "[VALUE],[COUNT],[AREA],[MIN],[MAX],[RANGE],[MEAN],[STD],[SUM],[VARIETY],[MAJORITY],[MINORITY],[MEAN]";
                    }
                    string sql = "SELECT " + fields + " FROM " + tableName;
                    OleDbCommand cmd = new OleDbCommand(sql, conn);
                    ret = new DataTable();
                    da = new OleDbDataAdapter();
                    da.SelectCommand = cmd;
                    da.Fill(ret);
                }
                else
                {
                    throw new Exception("Table does not exist - " + tableName);
                }
            }
            catch (System.Exception e)
            {
                if (conn != null)
                {
                    conn.Close();
                }
                string msg = "Error getting table as datatable: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return ret;
        }

        /// <summary>
        /// Inserts a DataRow into an OLE database (all on one thread)
        /// </summary>
        /// <param name="database">OLE database to insert into</param>
        /// <param name="tableName">OLE table to insert into</param>
        /// <param name="row">Datarow to insert</param>
        /// <returns>true if inserted</returns>
        public static bool InsertRow(string database, string tableName, DataRow row)
        {
            return InsertRow(database, tableName, row, null);
        }

        public static OleDbConnection GetConnection(string database)
        {
            OleDbConnection conn = null;
            try
            {
                // The connection is only created here, not opened. Callers open it themselves or
                // through the shouldOpenAndClose flag. Only the file's existence is checked before
                // it is opened.
                if (FileUtils.FileExists(database))
                {
                    conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + database);
                }
                else
                {
                    throw new Exception("Requested database does not exist: " + database);
                }
            }
            catch (System.Exception e)
            {
                if (conn != null)
                {
                    conn.Close();
                }
                string msg = "Error getting ole database connection: " + e.Message;
                throw new Exception(msg, e);
            }
            return conn;
        }

        /// <summary>
        /// Inserts a DataRow into an OLE database (all on one thread)
        /// </summary>
        /// <param name="database">OLE database to insert into</param>
        /// <param name="skipFields">Fields to skip</param>
        /// <param name="tableName">OLE table to insert into</param>
        /// <param name="row">Datarow to insert</param>
        /// <returns>true if inserted</returns>
        public static bool InsertRow(string database, string tableName, DataRow row, ArrayList skipFields)
        {
            bool ret = false;

            try
            {
                ret = InsertRow(GetConnection(database), tableName, row, skipFields, true);

            }
            catch (System.Exception e)
            {
                string msg = "Error inserting row into output database: " + e.Message;
                throw new Exception(msg, e);

            }

            return ret;
        }

        /// <summary>
        /// Inserts a DataRow into an OLE database (all on one thread)
        /// </summary>
        /// <param name="conn">OLE connection to insert into</param>
        /// <param name="skipFields">Fields to skip</param>
        /// <param name="tableName">OLE table to insert into</param>
        /// <param name="row">Datarow to insert</param>
        /// <returns>true if inserted</returns>
        public static bool InsertRow(OleDbConnection conn, string tableName, DataRow row, ArrayList skipFields, bool shouldOpenAndClose)
        {
            bool ret;
            string sql = null;

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = conn;

                string names = "";
                string values = "";
                DataColumnCollection columns = row.Table.Columns;
                for (int index = 0; index < columns.Count; index++)
                {
                    DataColumn column = columns[index];
                    if ((skipFields != null) && skipFields.Contains(column.ColumnName))
                    {
                        continue;
                    }
                    if (names.Length > 0)
                    {
                        names += ", ";
                        values += ", ";
                    }
                    names += "[" + column.ColumnName + "]";
                    values += "?";
                    // OLE DB text commands bind parameters by position, not by name, so the "@p"
                    // names have no effect. Each parameter is added in the same order as its "?"
                    // placeholder, and skipped columns add neither. For columns A, B, C with B
                    // skipped, the SQL gets "[A], [C]" and "?, ?" with values A then C.
                    cmd.Parameters.Add(new OleDbParameter("@p" + index, row[column]));
                }

                sql = "INSERT INTO [" + tableName + "] (" + names + ") VALUES (" + values + ");";

                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                ret = true;
            }
            catch (System.Exception e)
            {
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
                string msg = "Error inserting row into output database: " + e.Message;
                throw new Exception(msg, e);

            }
            finally
            {
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
            }



            return ret;
        }

        /// <summary>
        /// Inserts using sql
        /// </summary>
        /// <param name="conn">OleDbConnection</param>
        /// <param name="sql">Sql</param>
        public static void InsertRow(OleDbConnection conn, string sql, bool shouldOpenAndClose)
        {

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }
                OleDbCommand cmd = conn.CreateCommand();
                // The SQL runs as given, with no parameters.
                cmd.CommandText = sql; cmd.ExecuteNonQuery();

            }
            catch (System.Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
                string msg = "Error inserting row into database: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts using sql
        /// </summary>
        /// <param name="database">Database path</param>
        /// <param name="sql">Sql</param>
        public static void InsertRow(string database, string sql)
        {

            try
            {
                InsertRow(GetConnection(database), sql, true);

            }
            catch (System.Exception e)
            {
                string msg = "Error inserting row into datatable: " + e.Message;
                throw new Exception(msg, e);
            }
        }

        public static ArrayList GetFieldNames(string database, string tableName)
        {
            ArrayList ret = null;

            try
            {
                ret = GetFieldNames(GetConnection(database), tableName, true);
            }
            catch (System.Exception e)
            {
                string msg = "Error getting field names: " + e.Message;
                throw new Exception(msg, e);
            }
            return ret;
        }

        public static ArrayList GetFieldNames(OleDbConnection conn, string tableName, bool shouldOpenAndClose)
        {

            ArrayList fields = new ArrayList();
            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }
                // The restrictions are catalog, schema, table name and column name. An unknown
                // table gives an empty list, not an exception.
                DataTable dataTable = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns,
                        new object[] { null, null, tableName, null });

                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // Index 3 of an OLE DB Columns schema row is COLUMN_NAME. Names are
                    // upper-cased here, so IsColumn and other callers must compare against
                    // upper-case text.
                    fields.Add(dataTable.Rows[i].ItemArray[3].ToString().ToUpper());
                }
            }
            catch (System.Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
                string msg = "Error getting field names: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }
            return fields;
        }

        public static bool IsColumn(OleDbConnection conn, string tableName, string columnName, bool shouldOpenAndClose)
        {
            bool ret = false;

            ArrayList fields = GetFieldNames(conn, tableName, shouldOpenAndClose);

            // GetFieldNames returns upper-case names, so columnName is upper-cased to make the
            // match ignore case.
            if (fields.Contains(columnName.ToUpper()))
            {
                ret = true;
            }
            return ret;
        }

        public static TableDefinition GetTableDefinition(OleDbConnection conn, string table, bool shouldOpenAndClose)
        {
            TableDefinition ret = null;

            try
            {

                ColumnList columnList = GetColumns(conn, table, shouldOpenAndClose);
                // ret is created only after the columns are read, so a failure in GetColumns
                // leaves nothing half built.
                if (columnList != null)
                {
                    if (ret == null)
                    {
                        ret = new TableDefinition(DataProviderType.OleDb, table);
                    }
                    for (int columnIndex = 0; columnIndex < columnList.m_columns.Length; columnIndex++)
                    {
                        IDataProviderTypeConverterManager dataProviderTypeConverterManager = DataProviderTypeConverterManagerFactory.GetDataProviderTypeConverterManager(DataProviderType.OleDb);

                        // Each provider column type is mapped to the shared super type so that the
                        // definition does not depend on OLE DB.
                        DatabaseSuperDataType superType = dataProviderTypeConverterManager.ToSuperType(columnList.m_columns[columnIndex].Type);

                        TableColumn tableColumn = new TableColumn(columnList.m_columns[columnIndex].Name, superType);
                        ret.AddTableColumn(tableColumn);
                    }


                }

            }
            catch (System.Exception e)
            {
                string msg = "Error getting table definition: " + e.Message;
                throw new Exception(msg, e);
            }
            return ret;
        }

        public static ColumnList GetColumns(string database, string table)
        {
            ColumnList ret = null;

            try
            {
                OleDbConnection conn = GetConnection(database);
                ret = GetColumns(conn, table, true);
            }
            catch (System.Exception e)
            {
                string msg = "Error getting columns: " + e.Message;
                throw new Exception(msg, e);
            }
            return ret;
        }

        public static ColumnList GetColumns(OleDbConnection conn, string table, bool shouldOpenAndClose)
        {
            // An empty list, not null, is returned when the table has no columns.
            ColumnList columnList = new ColumnList();
            OleDbDataReader rdr = null;

            try
            {

                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                // The restrictions are catalog, schema, table name and column name, so only the
                // columns of this table are returned. A table that does not exist yields an empty
                // list rather than an error.
                object[] restrictions = { null, null, table, null };
                DataTable columns = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, restrictions);

                foreach (DataRow row in columns.Rows)
                {
                    string columnName = (string)row["COLUMN_NAME"];
                    // Index 11 of an OLE DB Columns schema row is DATA_TYPE, an integer that maps
                    // onto the OleDbType enumeration. The cast depends on the provider keeping
                    // that column order.
                    OleDbType columnOleDbType = (OleDbType)row[11];
                    Type columnType = DataProviderTypeConverterManagerFactory.GetSystemType(DataProviderType.OleDb, columnOleDbType);

                    ColumnHelper column = new ColumnHelper(columnName, columnOleDbType, columnType);
                    columnList.addColumn(column);
                }
            }
            catch (System.Exception e)
            {
                // rdr is never assigned here, so only the connection close does anything.
                if (rdr != null)
                {
                    rdr.Close();
                }
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
                string msg = "Error getting columns: " + e.Message;
                throw new Exception(msg, e);

            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
            }
            return columnList;
        }

        public static int GetColumnCount(string database, string tableName)
        {

            int ret = 0;
            OleDbConnection conn = null;

            try
            {

                conn = GetConnection(database);
                // The connection is opened here and closed in finally, whatever the outcome.
                conn.Open();

                DataTable columns =
                conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns,
                            new object[] { null, null, tableName, null });

                ret = columns.Rows.Count;
            }
            catch (System.Exception e)
            {
                if (conn != null)
                {
                    conn.Close();
                }
                string msg = "Error getting column count: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return ret;
        }

        public static bool TableExists(string database, string table)
        {
            bool ret = false;

            try
            {

                // This is checked first so an empty path gets a clear message before GetConnection
                // tries to find the file.
                if ((database == null) || (database.Equals("")))
                {
                    throw new Exception("database parameter is null or empty");
                }

                ret = TableExists(GetConnection(database), table, true);
            }
            catch (System.Exception e)
            {
                string msg = "Error getting column count: " + e.Message;
                throw new Exception(msg, e);
            }
            return ret;
        }

        public static bool TableExists(OleDbConnection conn, string table, bool shouldOpenAndClose)
        {
            bool ret = false;

            try
            {

                if (shouldOpenAndClose)
                {
                    conn.Open();
                }



                // This check runs after the connection is opened, so with shouldOpenAndClose the
                // finally block still closes it.
                if ((table == null) || (table.Equals("")))
                {
                    throw new Exception("table parameter is null or empty");
                }

                // This passes false because the connection is already open here.
                ArrayList tables = GetTableNames(conn, false);
                for (int i = 0; i < tables.Count; i++)
                {

                    if (((string)tables[i]).ToLower().Equals(table.ToLower()))
                    {
                        ret = true;
                        break;
                    }
                }
            }
            catch (System.Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
                string msg = "Error testing table exists: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }
            return ret;
        }



        public static ArrayList GetTableNames(string database)
        {
            ArrayList ret = null;

            try
            {
                ret = GetTableNames(GetConnection(database), true);
            }
            catch (System.Exception e)
            {
                string msg = "Error getting table names: " + e.Message;
                throw new Exception(msg, e);
            }
            return ret;
        }

        public static ArrayList GetTablesAsArrayList(string database)
        {
            return GetTablesAsArrayList(GetConnection(database), true);
        }

        /// <summary>
        /// Any failure to find or open the file is swallowed and reported as false, never as an
        /// exception.
        /// </summary>
        public static bool DatabaseIsValid(string database)
        {
            bool ret = false;

            OleDbConnection conn = null;
            try
            {

                conn = GetConnection(database);
                conn.Open();
                // true means the file exists and the provider could open it. It says nothing about
                // which tables the file holds.
                ret = true;


            }
            catch (System.Exception)
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return ret;
        }

        // SHP shouldn't go through here
        public static DataTable GetTables(string database)
        {
            DataTable ret = null;

            DataRow row = null;

            if ((database != null) && (!database.Equals("")))
            {

                // The type of file is taken from the last three characters and matched
                // case-sensitively. "data.mdb" is read through Jet, while "DATA.MDB" or a
                // four-letter extension falls to the default and returns null. A path shorter than
                // three characters makes Substring throw.
                string fileExtension = database.Substring(database.Length - 3);

                switch (fileExtension)
                {
                    case "mdb":
                        OleDbConnection conn = GetConnection(database);
                        ret = GetTables(conn, true);
                        break;
                    case "csv":
                        ret = new DataTable();
                        // fileExtension is a string, so this declares TABLE_NAME as a string
                        // column, matching the column name in the Jet schema table.
                        ret.Columns.Add("TABLE_NAME", fileExtension.GetType());
                        row = ret.NewRow();
                        // A CSV file holds a single table, named after the file without its
                        // extension.
                        row["TABLE_NAME"] = FileUtils.GetFileNameWithoutExtension(database);
                        ret.Rows.Add(row);
                        break;
                    case "xls":
                        ret = new DataTable();
                        ret.Columns.Add("TABLE_NAME", fileExtension.GetType());
                        string[] sheetNames = ExcelUtils.GetExcelSheetNames(database);
                        foreach (string name in sheetNames)
                        {
                            DataRow newRow = ret.NewRow();
                            newRow["TABLE_NAME"] = name;
                            ret.Rows.Add(newRow);
                        }
                        break;
                    default:
                        break;

                }
            }
            return ret;
        }

        public static ArrayList GetTablesAsArrayList(OleDbConnection conn, bool shouldOpenAndClose)
        {
            ArrayList ret = null;

            // The first column of the schema table is used for each entry, which is TABLE_CATALOG
            // in the OLE DB Tables rowset, not the table name. GetTableNames reads the name
            // column.
            DataTable tables = GetTables(conn, shouldOpenAndClose);
            if (tables != null)
            {
                ret = new ArrayList();
                for (int rowIndex = 0; rowIndex < tables.Rows.Count; rowIndex++)
                {
                    // Index 0 is the first schema column, TABLE_CATALOG.
                    ret.Add(tables.Rows[rowIndex][0]);
                }
            }
            return ret;
        }

        public static DataTable GetTables(OleDbConnection conn, bool shouldOpenAndClose)
        {
            DataTable ret = null;

            OleDbDataReader rdr = null;

            try
            {

                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                // The restrictions are catalog, schema, table name and table type. "TABLE" keeps
                // only user tables, which leaves out views and system tables.
                object[] restrictions = { null, null, null, "TABLE" };
                ret = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, restrictions);
            }
            catch (System.Exception e)
            {
                // rdr is never assigned here, so only the connection close does anything.
                if (rdr != null)
                {
                    rdr.Close();
                }
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
                string msg = "Error getting table schema: " + e.Message;
                throw new Exception(msg, e);

            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
                if ((shouldOpenAndClose) && (conn != null))
                {
                    conn.Close();
                }
            }
            return ret;
        }

        public static ArrayList GetTableNames(OleDbConnection conn, bool shouldOpenAndClose)
        {
            ArrayList ret = null;
            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }
                DataTable dataTable = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                        new object[] { null, null, null, "TABLE" });

                // ret stays null only if the schema call returns null. Otherwise it is a list,
                // possibly empty.
                if (dataTable != null)
                {
                    ret = new ArrayList();
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        // Index 2 of an OLE DB Tables schema row is TABLE_NAME. It is upper-cased,
                        // and TableExists lower-cases both sides, so lookups ignore case.
                        ret.Add(dataTable.Rows[i].ItemArray[2].ToString().ToUpper());
                    }
                }

            }
            catch (System.Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
                string msg = "Error getting table names: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }
            return ret;
        }

    }
}
