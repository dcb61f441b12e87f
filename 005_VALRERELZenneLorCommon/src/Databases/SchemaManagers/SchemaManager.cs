/*
 * Exposes schema operations by forwarding each call to static SchemaManagerFactory methods,
 * together with the stored DataProviderType and ConnectionString. These operations list databases,
 * tables, columns and indexes, check whether they exist, and create or drop tables, columns,
 * indexes, views, constraints and stored procedures. The factory receives the connection string
 * rather than a connection, so the lazily built Connection is used only by Open, Close and
 * Dispose. Most wrappers rethrow a failure as a generic Exception that prefixes the method name to
 * the inner message. The GetDatabases, GetTables, GetTableIndexes, GetTableSpatialIndexes and
 * GetTableClusteredIndex families let exceptions pass unchanged. Dispose releases the owned
 * QueryManager and connection.
 */
using System;
using System.Collections.Generic;
using System.Data;

using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;


namespace VALREREL.ZenneLor.Common.Databases.SchemaManagers
{

    public class SchemaManager : ISchemaManager, IDisposable
    {
        #region Properties


        /// <summary>
        /// Guards Dispose so the query manager and connection are released at most once, whether
        /// Dispose or the finalizer runs first.
        /// </summary>
        private bool _disposed = false;


        /// <summary>
        /// Chooses which converter manager DatabaseTypeConverter returns. The two-argument and
        /// three-argument constructors also hand it to the QueryManager they build, which keeps
        /// that value if this property is reassigned later.
        /// </summary>
        private DatabaseType _DatabaseType;
        public DatabaseType DatabaseType
        {
            get { return _DatabaseType; }
            set { _DatabaseType = value; }
        }

        private IQueryManager _QueryManager;
        public IQueryManager QueryManager
        {
            get { return _QueryManager; }
            set { _QueryManager = value; }
        }

        /// <summary>
        /// Passed to every SchemaManagerFactory call and used to pick the connection class in
        /// Connection. The parameterless constructor leaves it at the enum's default value.
        /// </summary>
        private DataProviderType _ProviderType;
        public DataProviderType DataProviderType
        {
            get { return _ProviderType; }
            set { _ProviderType = value; }
        }

        /// <summary>
        /// Read on every factory call, so a change applies to the next operation. The lazily built
        /// Connection copies it only once, when it is first created, so later changes do not reach
        /// an existing connection.
        /// </summary>
        private string _ConnectionString;
        public string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }

        public string PathToDatabaseDLLs { get; set; }

        private IDbConnection _IDbConnection;
        public IDbConnection Connection
        {
            get
            {
                // Built on the first read from the provider type. A connection assigned through
                // the setter skips this step and keeps its own connection string.
                if (_IDbConnection == null)
                {
                    _IDbConnection = QueryManagerFactory.GetConnection(DataProviderType);
                    _IDbConnection.ConnectionString = this.ConnectionString;
                }
                return _IDbConnection;
            }
            set
            {
                _IDbConnection = value;
            }
        }

        /// <summary>
        /// Calls the factory on every read, keyed by whatever DatabaseType holds at that moment.
        /// </summary>
        public IDatabaseTypeConverterManager DatabaseTypeConverter { get { return DatabaseTypeConverterManagerFactory.GetDatabaseTypeConverterManager(DatabaseType); } }


        #endregion
        #region Constructors

        /// <summary>
        /// Leaves DataProviderType, DatabaseType and ConnectionString at their defaults. Every
        /// factory call and the Connection getter read these properties at call time, so assign
        /// them before use.
        /// </summary>
        public SchemaManager()
        {
            this.QueryManager = new QueryManager();
        }

        /// <summary>
        /// DataProviderType and DatabaseType are set here and passed to the QueryManager.
        /// ConnectionString stays null until it is assigned.
        /// </summary>
        public SchemaManager(DataProviderType providerType, DatabaseType databaseType)
        {
            this.DataProviderType = providerType;
            this.DatabaseType = databaseType;
            this.QueryManager = new QueryManager(providerType, databaseType);
        }

        /// <summary>
        /// Of the three constructors, only this one sets ConnectionString, and the owned
        /// QueryManager is configured with the same three values.
        /// </summary>
        public SchemaManager(DataProviderType providerType, DatabaseType databaseType, string connectionString)
        {
            this.DataProviderType = providerType;
            this.DatabaseType = databaseType;
            this.ConnectionString = connectionString;
            this.QueryManager = new QueryManager(providerType, databaseType, connectionString);
        }

        #endregion




        /// <summary>
        /// Builds the shared Connection on first use if needed. A call while it is already open
        /// does nothing.
        /// </summary>
        public void Open()
        {
            if (Connection.State != ConnectionState.Open)
            {
                Connection.Open();
            }
        }

        /// <summary>
        /// Any state other than Closed leads to Close, so a repeated call does nothing. The object
        /// is kept for a later Open.
        /// </summary>
        public void Close()
        {
            if (Connection.State != ConnectionState.Closed)
            {
                Connection.Close();
            }
        }


        /// <summary>
        /// Only the provider type and connection string are passed; DatabaseType does not take part
        /// in database creation.
        /// </summary>
        public void CreateDatabase()
        {
            SchemaManagerFactory.CreateDatabase(this.DataProviderType, this.ConnectionString);
        }



        #region GetTableDefinition/Exists

        /// <summary>
        /// Each try block in this class wraps a failure as Exception with the method name prepended
        /// to the inner message, keeping the original as InnerException, so callers can catch a
        /// single type.
        /// </summary>
        public TableDefinition GetTableDefinition(string tableName)
        {

            TableDefinition returnValue = null;

            try
            {
                returnValue = SchemaManagerFactory.GetTableDefinition(this.DataProviderType, this.ConnectionString, tableName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured GetTableDefinition: " + e.Message, e);
            }

            return returnValue;
        }


        /// <summary>
        /// The result is the SQL string the factory produces for the current provider. The
        /// definition is passed through unchanged.
        /// </summary>
        public string BuildCreateTableStatement(TableDefinition tableDefinition)
        {

            string sql = null;

            try
            {
                sql = SchemaManagerFactory.BuildCreateTableStatement(this.DataProviderType, this.ConnectionString, tableDefinition);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured BuildCreateTableStatement: " + e.Message, e);
            }
            

            return sql;
        }



        #endregion

        #region GetColumns/Exists

        /// <summary>
        /// The overloads without shouldOpenAndClose call their own factory overload instead of
        /// forwarding a default. GetDatabases and GetTables, by contrast, fill in true.
        /// </summary>
        public TableColumn[] GetColumns(string tableName)
        {

            TableColumn[] sArr = null;

            try
            {
                sArr = SchemaManagerFactory.GetColumns(this.DataProviderType, this.ConnectionString, tableName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured GetColumns: " + e.Message, e);
            }

            return sArr;
        }

        /// <summary>
        /// Passes databaseName ahead of the provider type, which selects the factory overload that
        /// takes an explicit database.
        /// </summary>
        public TableColumn[] GetColumns(string databaseName, string tableName)
        {

            TableColumn[] sArr = null;

            try
            {
                sArr = SchemaManagerFactory.GetColumns(databaseName, this.DataProviderType, this.ConnectionString, tableName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured GetColumns: " + e.Message, e);
            }

            return sArr;
        }


        public TableColumn[] GetColumns(string tableName, bool shouldOpenAndClose)
        {

            TableColumn[] sArr = null;

            try
            {
                sArr = SchemaManagerFactory.GetColumns(this.DataProviderType, this.ConnectionString, tableName, shouldOpenAndClose);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured GetColumns: " + e.Message, e);
            }

            return sArr;
        }

        /// <summary>
        /// Combines the explicit database with caller control over shouldOpenAndClose, which is
        /// passed through unchanged.
        /// </summary>
        public TableColumn[] GetColumns(string databaseName, string tableName, bool shouldOpenAndClose)
        {

            TableColumn[] sArr = null;

            try
            {
                sArr = SchemaManagerFactory.GetColumns(databaseName, this.DataProviderType, this.ConnectionString, tableName, shouldOpenAndClose);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured GetColumns: " + e.Message, e);
            }

            return sArr;
        }


        /// <summary>
        /// Failures here carry the same "GetColumns" prefix as the column-array overloads, so log
        /// searches on that text match both.
        /// </summary>
        public string[] GetColumnNames(string tableName)
        {

            string[] sArr = null;

            try
            {
                sArr = SchemaManagerFactory.GetColumnNames(this.DataProviderType, this.ConnectionString, tableName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured GetColumns: " + e.Message, e);
            }

            return sArr;
        }

        public string[] GetColumnNames(string databaseName, string tableName)
        {

            string[] sArr = null;

            try
            {
                sArr = SchemaManagerFactory.GetColumnNames(databaseName, this.DataProviderType, this.ConnectionString, tableName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured GetColumns: " + e.Message, e);
            }

            return sArr;
        }

        #endregion


        #region GetDatabases/Exists

        /// <summary>
        /// Fills in true for shouldOpenAndClose and calls the factory overload that takes no
        /// listing filter.
        /// </summary>
        public string[] GetDatabases()
        {

            return GetDatabases(true);
        }

        public string[] GetDatabases(bool shouldOpenAndClose)
        {

            string[] sArr = null;


            sArr = SchemaManagerFactory.GetDatabases(this.DataProviderType, this.ConnectionString, shouldOpenAndClose);

            return sArr;
        }


        /// <summary>
        /// The listing filter opt is passed through, and shouldOpenAndClose again defaults to true.
        /// </summary>
        public string[] GetDatabases(DatabaseNameListingOptions opt)
        {

            return GetDatabases(true, opt);
        }

        public string[] GetDatabases(bool shouldOpenAndClose, DatabaseNameListingOptions opt)
        {

            string[] sArr = null;


            sArr = SchemaManagerFactory.GetDatabases(this.DataProviderType, this.ConnectionString, shouldOpenAndClose, opt);

            return sArr;
        }

        /// <summary>
        /// The DataTable variants default the filter to OnlyAsDBOwner. The string-array overloads
        /// without opt call a factory overload that takes no filter at all.
        /// </summary>
        public DataTable GetDatabasesAsDataTable()
        {

            return GetDatabasesAsDataTable(true, DatabaseNameListingOptions.OnlyAsDBOwner);
        }

        public DataTable GetDatabasesAsDataTable(bool shouldOpenAndClose)
        {

            return GetDatabasesAsDataTable(shouldOpenAndClose, DatabaseNameListingOptions.OnlyAsDBOwner);
        }

        public DataTable GetDatabasesAsDataTable(bool shouldOpenAndClose, DatabaseNameListingOptions opt)
        {

            DataTable result = null;


            result = SchemaManagerFactory.GetDatabasesAsDataTable(this.DataProviderType, this.ConnectionString, shouldOpenAndClose, opt);

            return result;
        }

        /// <summary>
        /// Existence is decided entirely by the factory. Any failure during the check is rethrown
        /// wrapped rather than reported as false.
        /// </summary>
        public bool DatabaseExists(string databaseName)
        {
            bool returnValue = false;

            try
            {
                returnValue = SchemaManagerFactory.DatabaseExists(this.DataProviderType, this.ConnectionString, databaseName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured DatabaseExists: " + e.Message, e);
            }

            return returnValue;
        }


        #endregion

        #region GetTables/Exists

        public string[] GetTables()
        {

            return GetTables(true);
        }

        /// <summary>
        /// Each convenience overload in this group fills shouldOpenAndClose with true and forwards
        /// to the matching explicit overload below.
        /// </summary>
        public string[] GetTables(string database)
        {

            return GetTables(database, true);
        }

        public DataTable GetTablesAsDataTable()
        {

            return GetTablesAsDataTable(true);
        }

        public DataTable GetTablesAsDataTable(string database)
        {

            return GetTablesAsDataTable(database, true);
        }

        public string[] GetTables(bool shouldOpenAndClose)
        {

            string[] sArr = null;


            sArr = SchemaManagerFactory.GetTables(this.DataProviderType, this.ConnectionString, shouldOpenAndClose);

            return sArr;
        }

        /// <summary>
        /// The database name goes first, selecting the factory overload that lists tables of a
        /// named database.
        /// </summary>
        public string[] GetTables(string database, bool shouldOpenAndClose)
        {

            string[] sArr = null;


            sArr = SchemaManagerFactory.GetTables(database, this.DataProviderType, this.ConnectionString, shouldOpenAndClose);

            return sArr;
        }

        public DataTable GetTablesAsDataTable(bool shouldOpenAndClose)
        {

            DataTable result = null;


            result = SchemaManagerFactory.GetTablesAsDataTable(this.DataProviderType, this.ConnectionString, shouldOpenAndClose);

            return result;
        }

        public DataTable GetTablesAsDataTable(string database, bool shouldOpenAndClose)
        {

            DataTable result = null;


            result = SchemaManagerFactory.GetTablesAsDataTable(database, this.DataProviderType, this.ConnectionString, shouldOpenAndClose);

            return result;
        }

        /// <summary>
        /// Unlike the listing methods in this group, this check wraps factory failures.
        /// </summary>
        public bool TableExists(string tableName)
        {
            bool returnValue = false;

            try
            {
                returnValue = SchemaManagerFactory.TableExists(this.DataProviderType, this.ConnectionString, tableName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured TableExists: " + e.Message, e);
            }

            return returnValue;
        }


        #endregion

        #region GetTableIndexes/Exists


        /// <summary>
        /// Defaults shouldOpenAndClose to true; the index list is whatever string array the factory
        /// returns.
        /// </summary>
        public string[] GetTableIndexes(string tableName)
        {

            return GetTableIndexes(tableName, true);
        }

        public string[] GetTableIndexes(string tableName, bool shouldOpenAndClose)
        {

            string[] sArr = null;


            sArr = SchemaManagerFactory.GetTableIndexes(this.DataProviderType, this.ConnectionString, tableName, shouldOpenAndClose);

            return sArr;
        }



        /// <summary>
        /// Spatial indexes are listed through a factory method of their own, with the same default
        /// of true for shouldOpenAndClose.
        /// </summary>
        public string[] GetTableSpatialIndexes(string tableName)
        {

            return GetTableSpatialIndexes(tableName, true);
        }

        public string[] GetTableSpatialIndexes(string tableName, bool shouldOpenAndClose)
        {

            string[] sArr = null;


            sArr = SchemaManagerFactory.GetTableSpatialIndexes(this.DataProviderType, this.ConnectionString, tableName, shouldOpenAndClose);

            return sArr;
        }

        public bool TableIndexExists(string tableName, string indexName)
        {
            bool returnValue = false;

            try
            {
                returnValue = SchemaManagerFactory.TableIndexExists(this.DataProviderType, this.ConnectionString, tableName, indexName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured TableIndexExists: " + e.Message, e);
            }

            return returnValue;
        }


        #endregion

        #region GetTableClusteredIndex/Exists

        /// <summary>
        /// Returns a single name rather than an array. What comes back when the table has no
        /// clustered index is decided by the factory.
        /// </summary>
        public string GetTableClusteredIndex(string tableName)
        {

            return GetTableClusteredIndex(tableName, true);
        }

        public string GetTableClusteredIndex(string tableName, bool shouldOpenAndClose)
        {

            string result = null;

            result = SchemaManagerFactory.GetTableClusteredIndex(this.DataProviderType, this.ConnectionString, tableName, shouldOpenAndClose);

            return result;
        }

        public bool TableClusteredIndexExists(string tableName)
        {
            bool returnValue = false;

            try
            {
                returnValue = SchemaManagerFactory.TableClusteredIndexExists(this.DataProviderType, this.ConnectionString, tableName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured TableClusteredIndexExists: " + e.Message, e);
            }

            return returnValue;
        }


        #endregion

        #region ColumnExists

        /// <summary>
        /// Defaults shouldOpenAndClose to true. AddColumnsToTable uses this overload, so every name
        /// probe there passes true.
        /// </summary>
        public bool ColumnExists(string tableName, string columnName)
        {

            return ColumnExists(tableName, columnName, true);
        }

        /// <summary>
        /// Three strings select this overload: database, table, then column. A caller passing only
        /// table and column reaches the two-string overload instead.
        /// </summary>
        public bool ColumnExists(string databaseName, string tableName, string columnName)
        {

            return ColumnExists(databaseName, tableName, columnName, true);
        }

        public bool ColumnExists(string tableName, string columnName, bool shouldOpenAndClose)
        {
            bool returnValue = false;

            try
            {
                returnValue = SchemaManagerFactory.ColumnExists(this.DataProviderType, this.ConnectionString, tableName, columnName, shouldOpenAndClose);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured ColumnExists: " + e.Message, e);
            }

            return returnValue;
        }

        public bool ColumnExists(string databaseName, string tableName, string columnName, bool shouldOpenAndClose)
        {
            bool returnValue = false;

            try
            {
                returnValue = SchemaManagerFactory.ColumnExists(databaseName, this.DataProviderType, this.ConnectionString, tableName, columnName, shouldOpenAndClose);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured ColumnExists: " + e.Message, e);
            }

            return returnValue;
        }


        #endregion


        #region AddToDatabase

        /// <summary>
        /// Defaults AssumeFirstUniqeColumnAsPrimaryKey to false. The DataTable and both flags are
        /// forwarded unchanged.
        /// </summary>
        public void AddTableToDatabase(DataTable dataTable, bool createTable, bool insertData)
        {

            AddTableToDatabase(dataTable, createTable, insertData, false);
        }

        public void AddTableToDatabase(DataTable dataTable, bool createTable, bool insertData, bool AssumeFirstUniqeColumnAsPrimaryKey)
        {
            try
            {
                SchemaManagerFactory.AddTableToDatabase(this.DataProviderType, this.ConnectionString, dataTable, createTable, insertData, AssumeFirstUniqeColumnAsPrimaryKey);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured AddTableToDatabase: " + e.Message, e);
            }

        }


        /// <summary>
        /// Creates from a full TableDefinition in one factory call; no separate statement building
        /// is needed here.
        /// </summary>
        public void AddTableToDatabase(TableDefinition tableDefinition)
        {
            try
            {
                SchemaManagerFactory.AddTableToDatabase(this.DataProviderType, this.ConnectionString, tableDefinition);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured AddTableToDatabase: " + e.Message, e);
            }

        }


        /// <summary>
        /// Defaults includeUniqueIdentifier to false.
        /// </summary>
        public void AddTableToDatabase(string tableName)
        {

            AddTableToDatabase(tableName, false);
        }

        /// <summary>
        /// A string second argument selects this createSQL overload, and a bool selects the
        /// includeUniqueIdentifier overload. Failures here carry the "AddTablesToDatabase" prefix.
        /// </summary>
        public void AddTableToDatabase(string tableName, string createSQL)
        {
            try
            {
                SchemaManagerFactory.AddTableToDatabase(this.DataProviderType, this.ConnectionString, tableName, createSQL);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured AddTablesToDatabase: " + e.Message, e);
            }

        }


        public void AddTableToDatabase(string tableName, bool includeUniqueIdentifier)
        {

            try
            {
                SchemaManagerFactory.AddTableToDatabase(this.DataProviderType, this.ConnectionString, tableName, includeUniqueIdentifier);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured AddTableToDatabase: " + e.Message, e);
            }

        }

        /// <summary>
        /// Defaults includeUniqueIdentifier to false for every name in the array.
        /// </summary>
        public void AddTablesToDatabase(string[] tableNames)
        {

            AddTablesToDatabase(tableNames, false);
        }



        /// <summary>
        /// The whole array goes to the factory in one call. Any failure is wrapped once for the
        /// batch rather than per table.
        /// </summary>
        public void AddTablesToDatabase(string[] tableNames, bool includeUniqueIdentifier)
        {

            try
            {
                SchemaManagerFactory.AddTablesToDatabase(this.DataProviderType, this.ConnectionString, tableNames, includeUniqueIdentifier);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured AddTablesToDatabase: " + e.Message, e);
            }

        }



        #endregion

        #region RemoveFromDatabase

        public void RemoveTableFromDatabase(string tableName)
        {

            try
            {
                SchemaManagerFactory.RemoveTableFromDatabase(this.DataProviderType, this.ConnectionString, tableName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured RemoveTableFromDatabase: " + e.Message, e);
            }

        }



        /// <summary>
        /// Ordinary indexes, spatial indexes and constraints each have their own factory removal
        /// method, so choose the one that matches the object being dropped.
        /// </summary>
        public void RemoveIndexFromTable(string tableName, string indexName)
        {


            try
            {
                SchemaManagerFactory.RemoveIndexFromTable(this.DataProviderType, this.ConnectionString, tableName, indexName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured RemoveIndexFromTable: " + e.Message, e);
            }

        }



        public void RemoveSpatialIndexFromTable(string tableName, string indexName)
        {


            try
            {
                SchemaManagerFactory.RemoveSpatialIndexFromTable(this.DataProviderType, this.ConnectionString, tableName, indexName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured RemoveSpatialIndexFromTable: " + e.Message, e);
            }

        }



        public void RemoveConstraintFromTable(string tableName, string constraintName)
        {


            try
            {
                SchemaManagerFactory.RemoveConstraintFromTable(this.DataProviderType, this.ConnectionString, tableName, constraintName);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured RemoveConstraintFromTable: " + e.Message, e);
            }

        }


        #endregion

        #region AddlExtendsToDatabase


        /// <summary>
        /// createSQL is passed to the factory unchanged, together with tableName.
        /// </summary>
        public void AddIndexToDatabase(string tableName, string createSQL)
        {
            try
            {
                SchemaManagerFactory.AddIndexToDatabase(this.DataProviderType, this.ConnectionString, tableName, createSQL);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured AddIndexToDatabase: " + e.Message, e);
            }

        }


        /// <summary>
        /// Same shape as AddIndexToDatabase: tableName and the createSQL text go straight to the
        /// factory.
        /// </summary>
        public void AddViewToDatabase(string tableName, string createSQL)
        {
            try
            {
                SchemaManagerFactory.AddViewToDatabase(this.DataProviderType, this.ConnectionString, tableName, createSQL);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured AddViewToDatabase: " + e.Message, e);
            }

        }


        #endregion



        /// <summary>
        /// Keeps names exactly as given and uses the plain AddColumnToTable overload for every
        /// column.
        /// </summary>
        public void AddColumnsToTable(string tableName, List<string> columnNames, List<DatabaseSuperDataType> dataTypes)
        {
            AddColumnsToTable(tableName, columnNames, dataTypes, false);
        }

        /// <summary>
        /// Null length and precision lists mean no column qualifies for the sized overload.
        /// </summary>
        public void AddColumnsToTable(string tableName, List<string> columnNames, List<DatabaseSuperDataType> dataTypes, bool useIncrementalNames)
        {
            AddColumnsToTable(tableName, columnNames, dataTypes, null, null, useIncrementalNames);
        }

        public void AddColumnsToTable(string tableName, List<string> columnNames, List<DatabaseSuperDataType> dataTypes, List<int> columnMaxLengths, List<int> columnPrecisions, bool useIncrementalNames)
        {
            // columnNames sets the count. dataTypes, and any non-null columnMaxLengths or
            // columnPrecisions, must hold at least that many items, or indexing throws
            // ArgumentOutOfRangeException.
            for (int i = 0; i < columnNames.Count; i++)
            {
                string columnName = columnNames[i];
                DatabaseSuperDataType dataType = dataTypes[i];

                string useThisColumnName = columnName;
                // A taken name gets _1, _2 and so on appended until ColumnExists reports it free.
                // With Depth and Depth_1 already present, Depth becomes Depth_2. Each column is
                // added before the next name is checked, so a name repeated within one call is
                // numbered as well.
                if (useIncrementalNames)
                {
                    int useAppendix = 0;
                    // The numbered candidate is always built from the original name, never from
                    // the previous candidate, so suffixes do not pile up as Depth_1_2.
                    if (ColumnExists(tableName, useThisColumnName))
                    {
                        while (ColumnExists(tableName, useThisColumnName))
                        {
                            useAppendix++;
                            useThisColumnName = columnName + "_" + useAppendix;
                        }
                    }
                }




                // -1 marks that no length or precision list was supplied.
                int columnMaxLength = -1;
                if (columnMaxLengths != null)
                    columnMaxLength = columnMaxLengths[i];


                int columnPrecision = -1;
                if (columnPrecisions != null)
                    columnPrecision = columnPrecisions[i];


                // Only a positive max length selects the sized overload, which forces nullable
                // true and passes the precision. With a length of 0 or -1 the precision is
                // dropped. For lengths [50, 0], the first column is added with length 50 and the
                // second through the plain overload.
                if (columnMaxLength > 0)
                {
                    AddColumnToTable(tableName, useThisColumnName, dataType, true, columnMaxLength, columnPrecision);
                }
                else
                {
                    AddColumnToTable(tableName, useThisColumnName, dataType);
                }
            }
        }



        /// <summary>
        /// Maps each DataColumn's CLR type to a DatabaseSuperDataType. Only ColumnName and DataType
        /// are read; length and nullability of the DataColumn are not used.
        /// </summary>
        public void AddColumnsToTable(string tableName, List<DataColumn> columns, bool useIncrementalNames)
        {
            foreach (DataColumn column in columns)
            {
                string columnName = column.ColumnName;

                string useThisColumnName = columnName;
                if (useIncrementalNames)
                {
                    int useAppendix = 0;
                    if (ColumnExists(tableName, useThisColumnName))
                    {
                        while (ColumnExists(tableName, useThisColumnName))
                        {
                            useAppendix++;
                            useThisColumnName = columnName + "_" + useAppendix;
                        }
                    }
                }

                DatabaseSuperDataType dataType = DatabaseDataTypes.FromSystemType(column.DataType);

                AddColumnToTable(tableName, useThisColumnName, dataType);
            }
        }


        /// <summary>
        /// No incremental naming is applied here, so an existing name is sent straight to the
        /// factory. The dataTypes array must be at least as long as columnNames.
        /// </summary>
        public void AddColumnsToTable(string tableName, string[] columnNames, DatabaseSuperDataType[] dataTypes)
        {

            for (int i = 0; i < columnNames.Length; i++)
            {
                AddColumnToTable(tableName, columnNames[i], dataTypes[i]);
            }
        }


        /// <summary>
        /// The same nullable, maxLength and precision values apply to every column in the array.
        /// </summary>
        public void AddColumnsToTable(string tableName, string[] columnNames, DatabaseSuperDataType[] dataTypes, bool nullable, int maxLength, int precision)
        {

            for (int i = 0; i < columnNames.Length; i++)
            {
                AddColumnToTable(tableName, columnNames[i], dataTypes[i], nullable, maxLength, precision);
            }
        }




        /// <summary>
        /// Sizing and nullability are left to the factory's overload without those arguments.
        /// </summary>
        public void AddColumnToTable(string tableName, string columnName, DatabaseSuperDataType dataType)
        {

            try
            {
                SchemaManagerFactory.AddColumnToTable(this.DataProviderType, this.ConnectionString, tableName, columnName, dataType);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured AddColumnToTable: " + e.Message, e);
            }

        }


        /// <summary>
        /// nullable, maxLength and precision are forwarded as given, including -1 values.
        /// </summary>
        public void AddColumnToTable(string tableName, string columnName, DatabaseSuperDataType dataType, bool nullable, int maxLength, int precision)
        {

            try
            {
                SchemaManagerFactory.AddColumnToTable(this.DataProviderType, this.ConnectionString, tableName, columnName, dataType, nullable, maxLength, precision);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured AddColumnToTable: " + e.Message, e);
            }

        }




        /// <summary>
        /// The sql text goes to the factory unchanged; the procedure's name is not passed
        /// separately.
        /// </summary>
        public void AddStoredProcedureToDatabase(string sql)
        {
            try
            {
                SchemaManagerFactory.AddStoredProcedureToDatabase(this.DataProviderType, this.ConnectionString, sql);

            }
            catch (Exception e)
            {
                throw new Exception("Exception occured AddStoredProcedureToDatabase: " + e.Message, e);
            }

        }




        #region IDispose implementation


        /// <summary>
        /// Only an explicit Dispose disposes the QueryManager and closes and disposes the
        /// connection. From the finalizer the references are only cleared, because those objects
        /// may already have been finalized. The flag makes any later call do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    if (_QueryManager != null)
                    {
                        _QueryManager.Dispose();
                    }
                    if (_IDbConnection != null)
                    {
                        if (_IDbConnection.State != ConnectionState.Closed)
                        {
                            _IDbConnection.Close();
                        }
                        _IDbConnection.Dispose();
                    }
                }
                _QueryManager = null;
                _IDbConnection = null;
                this._disposed = true;
            }
        }


        /// <summary>
        /// Suppressing finalization after the full cleanup stops the finalizer from running
        /// Dispose(false) later.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~SchemaManager()
        {
            this.Dispose(false);
        }


        #endregion

    }

}
