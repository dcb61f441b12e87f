using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;

namespace VALREREL.ZenneLor.Common.Databases.SchemaManagers
{
    /// <summary>
    /// Base of the schema managers. Each database's manager lists its databases, tables and
    /// columns and adds its columns; the rest is built here on those members and on SQL run
    /// through QueryManager.
    /// </summary>
    public abstract class AbstractSchemaManager : ISchemaManager
    {
        #region Properties

        public DatabaseType DatabaseType { get; set; }
        public IQueryManager QueryManager { get; set; }
        public DataProviderType DataProviderType { get; set; }
        public string ConnectionString { get; set; }
        public string PathToDatabaseDLLs { get; set; }

        private IDbConnection _Connection;
        /// <summary>
        /// The QueryManager's connection, so schema reads and the SQL run here share one
        /// connection; without a QueryManager one is made from the provider and connection string.
        /// </summary>
        public IDbConnection Connection
        {
            get
            {
                if (_Connection == null)
                {
                    if (QueryManager != null)
                    {
                        _Connection = QueryManager.Connection;
                    }
                    else
                    {
                        _Connection = QueryManagerFactory.GetConnection(DataProviderType);
                        _Connection.ConnectionString = ConnectionString;
                    }
                }
                return _Connection;
            }
            set { _Connection = value; }
        }

        public IDatabaseTypeConverterManager DatabaseTypeConverter { get { return DatabaseTypeConverterManagerFactory.GetDatabaseTypeConverterManager(DatabaseType); } }

        #endregion

        #region Connection

        public void Open()
        {
            if (Connection.State != ConnectionState.Open)
            {
                Connection.Open();
            }
        }

        public void Close()
        {
            if (_Connection != null && _Connection.State != ConnectionState.Closed)
            {
                _Connection.Close();
            }
        }

        public void Dispose()
        {
            Close();
            if (QueryManager != null)
            {
                QueryManager.Dispose();
            }
            else if (_Connection != null)
            {
                _Connection.Dispose();
            }
            _Connection = null;
        }

        #endregion

        #region Each database's own

        public abstract TableColumn[] GetColumns(string tableName);
        public abstract TableColumn[] GetColumns(string tableName, bool shouldOpenAndClose);
        public abstract string[] GetDatabases();
        public abstract string[] GetDatabases(bool shouldOpenAndClose);
        public abstract string[] GetTables();
        public abstract string[] GetTables(bool shouldOpenAndClose);
        public abstract DataTable GetTablesAsDataTable();
        public abstract DataTable GetTablesAsDataTable(bool shouldOpenAndClose);

        #endregion

        #region Defaults a database may replace

        /// <summary>
        /// Null only when the columns are; a missing table gives a definition with no columns.
        /// </summary>
        public virtual TableDefinition GetTableDefinition(string tableName)
        {
            TableDefinition tableDefinition = null;
            try
            {
                TableColumn[] tableColumns = GetColumns(tableName);
                if (tableColumns != null)
                {
                    tableDefinition = new TableDefinition(DataProviderType, tableName);
                    tableDefinition.TableColumns = tableColumns;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error getting table definition: " + e.Message, e);
            }
            return tableDefinition;
        }

        /// <summary>
        /// CREATE TABLE with each column as BuildColumnDefinition gives it, and a named PRIMARY KEY
        /// constraint over the key columns.
        /// </summary>
        public virtual string BuildCreateTableStatement(TableDefinition tableDefinition)
        {
            List<string> columns = new List<string>();
            List<string> keyColumns = new List<string>();
            if (tableDefinition.TableColumns != null)
            {
                foreach (TableColumn column in tableDefinition.TableColumns)
                {
                    if (column != null)
                    {
                        bool nullable = column.AllowDBNull && !column.IsPrimaryKey;
                        columns.Add(BuildColumnDefinition(column.Name, column.DatabaseSuperDataType, nullable, column.MaxLength, -1));
                        if (column.IsPrimaryKey)
                        {
                            keyColumns.Add(QuoteName(column.Name));
                        }
                    }
                }
            }
            if (keyColumns.Count > 0)
            {
                columns.Add("CONSTRAINT " + QuoteName("PK_" + tableDefinition.Name) + " PRIMARY KEY (" + string.Join(", ", keyColumns.ToArray()) + ")");
            }
            return "CREATE TABLE " + QuoteName(tableDefinition.Name) + " (" + string.Join(", ", columns.ToArray()) + ")";
        }

        /// <summary>
        /// A file database is a folder: the one the connection string's DBQ or Data Source names is
        /// created.
        /// </summary>
        public virtual void CreateDatabase()
        {
            string location = null;
            foreach (string piece in ConnectionString.Split(';'))
            {
                string[] pair = piece.Split(new char[] { '=' }, 2);
                if (pair.Length == 2 && (pair[0].Trim().Equals("DBQ", StringComparison.OrdinalIgnoreCase) || pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase)))
                {
                    location = pair[1].Trim();
                }
            }
            if (string.IsNullOrEmpty(location))
            {
                throw new Exception("The connection string names no database location: " + ConnectionString);
            }
            Directory.CreateDirectory(location);
        }

        public virtual void AddColumnsToTable(string tableName, string[] columnNames, DatabaseSuperDataType[] dataTypes)
        {
            bool opened = OpenIfClosed();
            try
            {
                for (int i = 0; i < columnNames.Length; i++)
                {
                    AddColumnToTable(tableName, columnNames[i], dataTypes[i]);
                }
            }
            finally
            {
                if (opened)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// A nullable column with the database's default length and precision for the type.
        /// </summary>
        public virtual void AddColumnToTable(string tableName, string columnName, DatabaseSuperDataType dataType)
        {
            IDatabaseTypeConverterManager converter = DatabaseTypeConverter;
            AddColumnToTable(tableName, columnName, dataType, true, converter.GetDefaultLength(dataType), converter.GetDefaultPrecision(dataType));
        }

        public virtual void AddColumnToTable(string tableName, string columnName, DatabaseSuperDataType dataType, bool nullable, int maxLength, int precision)
        {
            try
            {
                ExecuteNonQuery("ALTER TABLE " + QuoteName(tableName) + " " + AddColumnKeyword + " " + BuildColumnDefinition(columnName, dataType, nullable, maxLength, precision));
            }
            catch (Exception e)
            {
                throw new Exception("Error adding column to table: " + e.Message, e);
            }
        }

        public virtual string[] GetDatabases(DatabaseNameListingOptions opt)
        {
            return GetDatabases();
        }

        public virtual string[] GetDatabases(bool shouldOpenAndClose, DatabaseNameListingOptions opt)
        {
            return GetDatabases(shouldOpenAndClose);
        }

        public virtual DataTable GetDatabasesAsDataTable()
        {
            return GetDatabasesAsDataTable(true);
        }

        public virtual DataTable GetDatabasesAsDataTable(bool shouldOpenAndClose)
        {
            return AsDataTable("Databases", "name", GetDatabases(shouldOpenAndClose));
        }

        public virtual DataTable GetDatabasesAsDataTable(bool shouldOpenAndClose, DatabaseNameListingOptions opt)
        {
            return AsDataTable("Databases", "name", GetDatabases(shouldOpenAndClose, opt));
        }

        /// <summary>
        /// A database without indexes, such as a text folder, has none to list.
        /// </summary>
        public virtual string[] GetTableIndexes(string tableName)
        {
            return GetTableIndexes(tableName, true);
        }

        public virtual string[] GetTableIndexes(string tableName, bool shouldOpenAndClose)
        {
            return new string[0];
        }

        public virtual string[] GetTableSpatialIndexes(string tableName)
        {
            return GetTableSpatialIndexes(tableName, true);
        }

        public virtual string[] GetTableSpatialIndexes(string tableName, bool shouldOpenAndClose)
        {
            return new string[0];
        }

        public virtual string GetTableClusteredIndex(string tableName)
        {
            return GetTableClusteredIndex(tableName, true);
        }

        public virtual string GetTableClusteredIndex(string tableName, bool shouldOpenAndClose)
        {
            return null;
        }

        public virtual void RemoveTableFromDatabase(string tableName)
        {
            try
            {
                ExecuteNonQuery("DROP TABLE " + QuoteName(tableName));
            }
            catch (Exception e)
            {
                throw new Exception("Error removing table from database: " + e.Message, e);
            }
        }

        public virtual void RemoveIndexFromTable(string tableName, string indexName)
        {
            try
            {
                ExecuteNonQuery("DROP INDEX " + QuoteName(indexName) + " ON " + QuoteName(tableName));
            }
            catch (Exception e)
            {
                throw new Exception("Error removing index from table: " + e.Message, e);
            }
        }

        public virtual void RemoveSpatialIndexFromTable(string tableName, string indexName)
        {
            RemoveIndexFromTable(tableName, indexName);
        }

        public virtual void RemoveConstraintFromTable(string tableName, string constraintName)
        {
            try
            {
                ExecuteNonQuery("ALTER TABLE " + QuoteName(tableName) + " DROP CONSTRAINT " + QuoteName(constraintName));
            }
            catch (Exception e)
            {
                throw new Exception("Error removing constraint from table: " + e.Message, e);
            }
        }

        /// <summary>
        /// The connection names the database, so databaseName only selects it where a database
        /// can reach another's tables.
        /// </summary>
        public virtual TableColumn[] GetColumns(string databaseName, string tableName, bool shouldOpenAndClose)
        {
            return GetColumns(tableName, shouldOpenAndClose);
        }

        public virtual string[] GetTables(string database, bool shouldOpenAndClose)
        {
            return GetTables(shouldOpenAndClose);
        }

        public virtual DataTable GetTablesAsDataTable(string database, bool shouldOpenAndClose)
        {
            return GetTablesAsDataTable(shouldOpenAndClose);
        }

        #endregion

        #region Built on the members above

        public TableColumn[] GetColumns(string databaseName, string tableName)
        {
            return GetColumns(databaseName, tableName, true);
        }

        public string[] GetColumnNames(string tableName)
        {
            return ColumnNames(GetColumns(tableName));
        }

        public string[] GetColumnNames(string databaseName, string tableName)
        {
            return ColumnNames(GetColumns(databaseName, tableName));
        }

        public bool DatabaseExists(string databaseName)
        {
            return Contains(GetDatabases(), databaseName);
        }

        public string[] GetTables(string database)
        {
            return GetTables(database, true);
        }

        public DataTable GetTablesAsDataTable(string database)
        {
            return GetTablesAsDataTable(database, true);
        }

        public bool TableExists(string tableName)
        {
            return Contains(GetTables(), tableName);
        }

        public bool TableIndexExists(string tableName, string indexName)
        {
            return Contains(GetTableIndexes(tableName), indexName);
        }

        public bool TableClusteredIndexExists(string tableName)
        {
            return !string.IsNullOrEmpty(GetTableClusteredIndex(tableName));
        }

        public bool ColumnExists(string tableName, string columnName)
        {
            return ColumnExists(tableName, columnName, true);
        }

        public bool ColumnExists(string databaseName, string tableName, string columnName)
        {
            return ColumnExists(databaseName, tableName, columnName, true);
        }

        public bool ColumnExists(string tableName, string columnName, bool shouldOpenAndClose)
        {
            return Contains(ColumnNames(GetColumns(tableName, shouldOpenAndClose)), columnName);
        }

        public bool ColumnExists(string databaseName, string tableName, string columnName, bool shouldOpenAndClose)
        {
            return Contains(ColumnNames(GetColumns(databaseName, tableName, shouldOpenAndClose)), columnName);
        }

        public void AddTableToDatabase(DataTable dataTable, bool createTable, bool insertData)
        {
            AddTableToDatabase(dataTable, createTable, insertData, false);
        }

        /// <summary>
        /// Creates the table from the DataTable's columns, then inserts each of its rows.
        /// </summary>
        public void AddTableToDatabase(DataTable dataTable, bool createTable, bool insertData, bool AssumeFirstUniqeColumnAsPrimaryKey)
        {
            if (createTable)
            {
                AddTableToDatabase(TableDefinition.FromDataTable(dataTable, AssumeFirstUniqeColumnAsPrimaryKey));
            }
            if (insertData)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    QueryManager.InsertDataRow(dataRow, dataTable.TableName, Connection.State != ConnectionState.Open);
                }
            }
        }

        public void AddTableToDatabase(TableDefinition tableDefinition)
        {
            ExecuteNonQuery(BuildCreateTableStatement(tableDefinition));
        }

        public void AddTableToDatabase(string tableName)
        {
            AddTableToDatabase(tableName, false);
        }

        public void AddTableToDatabase(string tableName, string createSQL)
        {
            ExecuteNonQuery(createSQL);
        }

        /// <summary>
        /// A new table holds one column: an integer primary key named id when includeUniqueIdentifier
        /// is set, else a nullable text column named id.
        /// </summary>
        public void AddTableToDatabase(string tableName, bool includeUniqueIdentifier)
        {
            TableDefinition tableDefinition = new TableDefinition(DataProviderType, tableName);
            TableColumn column = new TableColumn("id", includeUniqueIdentifier ? DatabaseSuperDataType.Int32 : DatabaseSuperDataType.VarChar);
            column.IsPrimaryKey = includeUniqueIdentifier;
            column.AllowDBNull = !includeUniqueIdentifier;
            tableDefinition.AddTableColumn(column);
            AddTableToDatabase(tableDefinition);
        }

        public void AddTablesToDatabase(string[] tableNames)
        {
            AddTablesToDatabase(tableNames, false);
        }

        public void AddTablesToDatabase(string[] tableNames, bool includeUniqueIdentifier)
        {
            foreach (string tableName in tableNames)
            {
                AddTableToDatabase(tableName, includeUniqueIdentifier);
            }
        }

        public void AddIndexToDatabase(string tableName, string createSQL)
        {
            ExecuteNonQuery(createSQL);
        }

        public void AddViewToDatabase(string tableName, string createSQL)
        {
            ExecuteNonQuery(createSQL);
        }

        public void AddStoredProcedureToDatabase(string sql)
        {
            ExecuteNonQuery(sql);
        }

        public void AddColumnsToTable(string tableName, List<string> columnNames, List<DatabaseSuperDataType> dataTypes)
        {
            AddColumnsToTable(tableName, columnNames, dataTypes, false);
        }

        public void AddColumnsToTable(string tableName, List<string> columnNames, List<DatabaseSuperDataType> dataTypes, bool useIncrementalNames)
        {
            AddColumnsToTable(tableName, columnNames, dataTypes, null, null, useIncrementalNames);
        }

        /// <summary>
        /// With useIncrementalNames, a name the table already has gets the first free _1, _2, ...
        /// appendix. Only a positive length selects the detailed overload.
        /// </summary>
        public void AddColumnsToTable(string tableName, List<string> columnNames, List<DatabaseSuperDataType> dataTypes, List<int> columnMaxLengths, List<int> columnPrecisions, bool useIncrementalNames)
        {
            for (int i = 0; i < columnNames.Count; i++)
            {
                string columnName = columnNames[i];
                if (useIncrementalNames)
                {
                    int appendix = 0;
                    while (ColumnExists(tableName, columnName))
                    {
                        appendix++;
                        columnName = columnNames[i] + "_" + appendix;
                    }
                }

                int columnMaxLength = columnMaxLengths != null ? columnMaxLengths[i] : -1;
                int columnPrecision = columnPrecisions != null ? columnPrecisions[i] : -1;
                if (columnMaxLength > 0)
                {
                    AddColumnToTable(tableName, columnName, dataTypes[i], true, columnMaxLength, columnPrecision);
                }
                else
                {
                    AddColumnToTable(tableName, columnName, dataTypes[i]);
                }
            }
        }

        public void AddColumnsToTable(string tableName, List<DataColumn> columns, bool useIncrementalNames)
        {
            List<string> columnNames = new List<string>();
            List<DatabaseSuperDataType> dataTypes = new List<DatabaseSuperDataType>();
            foreach (DataColumn column in columns)
            {
                columnNames.Add(column.ColumnName);
                dataTypes.Add(DatabaseDataTypes.FromSystemType(column.DataType));
            }
            AddColumnsToTable(tableName, columnNames, dataTypes, useIncrementalNames);
        }

        public void AddColumnsToTable(string tableName, string[] columnNames, DatabaseSuperDataType[] dataTypes, bool nullable, int maxLength, int precision)
        {
            for (int i = 0; i < columnNames.Length; i++)
            {
                AddColumnToTable(tableName, columnNames[i], dataTypes[i], nullable, maxLength, precision);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The ALTER TABLE clause that adds a column.
        /// </summary>
        protected virtual string AddColumnKeyword
        {
            get { return "ADD"; }
        }

        /// <summary>
        /// Brackets an identifier, doubling any closing bracket: a]b becomes [a]]b].
        /// </summary>
        protected virtual string QuoteName(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// "[name] type" with NOT NULL when required, the type as the database's converter names
        /// it.
        /// </summary>
        protected virtual string BuildColumnDefinition(string columnName, DatabaseSuperDataType dataType, bool nullable, int maxLength, int precision)
        {
            return QuoteName(columnName) + " " + DatabaseTypeConverter.GetTypeAsString(dataType) + (nullable ? "" : " NOT NULL");
        }

        /// <summary>
        /// Opens the connection when it is not open; true when this call opened it, so the caller
        /// closes it again.
        /// </summary>
        protected bool OpenIfClosed()
        {
            if (Connection.State == ConnectionState.Open)
            {
                return false;
            }
            if (Connection.State != ConnectionState.Closed)
            {
                Connection.Close();
            }
            Open();
            return true;
        }

        /// <summary>
        /// Runs one statement without parameters on the shared connection, opening and closing it
        /// around the statement unless the caller already opened it.
        /// </summary>
        protected void ExecuteNonQuery(string sql)
        {
            bool opened = OpenIfClosed();
            try
            {
                QueryManager.Parameters = null;
                QueryManager.ExecuteNonQuery(CommandType.Text, sql, false);
            }
            finally
            {
                if (opened)
                {
                    Close();
                }
            }
        }

        private static string[] ColumnNames(TableColumn[] columns)
        {
            List<string> names = new List<string>();
            if (columns != null)
            {
                foreach (TableColumn column in columns)
                {
                    if (column != null)
                    {
                        names.Add(column.Name);
                    }
                }
            }
            return names.ToArray();
        }

        /// <summary>
        /// Names compare case-insensitively, as SQL Server's, Access's and MySQL's do by default.
        /// </summary>
        private static bool Contains(string[] names, string name)
        {
            if (names != null)
            {
                foreach (string s in names)
                {
                    if (string.Equals(s, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs a SELECT with the named parameters on the shared connection and returns its rows,
        /// never null. The parameters are cleared afterwards so no later command resends them.
        /// </summary>
        protected DataTable Query(string sql, string[] parameterNames, object[] parameterValues)
        {
            bool opened = OpenIfClosed();
            try
            {
                QueryManager.Parameters = null;
                if (parameterNames != null && parameterNames.Length > 0)
                {
                    QueryManager.CreateParameters(parameterNames.Length);
                    for (int i = 0; i < parameterNames.Length; i++)
                    {
                        QueryManager.AddParameters(i, QueryManager.BuildQueryParameterText(parameterNames[i], "@" + parameterNames[i]), parameterValues[i] ?? DBNull.Value);
                    }
                }
                DataTable dataTable = QueryManager.ExecuteDataTable(CommandType.Text, sql, false);
                return dataTable ?? new DataTable();
            }
            finally
            {
                QueryManager.Parameters = null;
                if (opened)
                {
                    Close();
                }
            }
        }


        protected static string[] FirstColumn(DataTable dataTable)
        {
            List<string> values = new List<string>();
            foreach (DataRow row in dataTable.Rows)
            {
                if (row[0] != DBNull.Value)
                {
                    values.Add(Convert.ToString(row[0]));
                }
            }
            return values.ToArray();
        }


        protected static DataTable AsDataTable(string tableName, string columnName, string[] values)
        {
            DataTable dataTable = new DataTable(tableName);
            dataTable.Columns.Add(columnName, typeof(string));
            if (values != null)
            {
                foreach (string value in values)
                {
                    dataTable.Rows.Add(value);
                }
            }
            return dataTable;
        }

        #endregion
    }
}
