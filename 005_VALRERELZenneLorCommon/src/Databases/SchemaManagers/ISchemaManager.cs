using System;
using System.Collections.Generic;
using System.Data;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;

namespace VALREREL.ZenneLor.Common.Databases.SchemaManagers
{
    /// <summary>
    /// Schema work on one database: listing databases, tables, columns and indexes, and creating
    /// or altering tables, indexes and views.
    /// </summary>
    public interface ISchemaManager : IDisposable
    {
        DatabaseType DatabaseType { get; set; }
        IQueryManager QueryManager { get; set; }
        DataProviderType DataProviderType { get; set; }
        string ConnectionString { get; set; }
        string PathToDatabaseDLLs { get; set; }
        IDbConnection Connection { get; set; }
        IDatabaseTypeConverterManager DatabaseTypeConverter { get; }

        void Open();
        void Close();
        void CreateDatabase();
        TableDefinition GetTableDefinition(string tableName);
        string BuildCreateTableStatement(TableDefinition tableDefinition);
        TableColumn[] GetColumns(string tableName);
        TableColumn[] GetColumns(string databaseName, string tableName);
        TableColumn[] GetColumns(string tableName, bool shouldOpenAndClose);
        TableColumn[] GetColumns(string databaseName, string tableName, bool shouldOpenAndClose);
        string[] GetColumnNames(string tableName);
        string[] GetColumnNames(string databaseName, string tableName);
        string[] GetDatabases();
        string[] GetDatabases(bool shouldOpenAndClose);
        string[] GetDatabases(DatabaseNameListingOptions opt);
        string[] GetDatabases(bool shouldOpenAndClose, DatabaseNameListingOptions opt);
        DataTable GetDatabasesAsDataTable();
        DataTable GetDatabasesAsDataTable(bool shouldOpenAndClose);
        DataTable GetDatabasesAsDataTable(bool shouldOpenAndClose, DatabaseNameListingOptions opt);
        bool DatabaseExists(string databaseName);
        string[] GetTables();
        string[] GetTables(string database);
        DataTable GetTablesAsDataTable();
        DataTable GetTablesAsDataTable(string database);
        string[] GetTables(bool shouldOpenAndClose);
        string[] GetTables(string database, bool shouldOpenAndClose);
        DataTable GetTablesAsDataTable(bool shouldOpenAndClose);
        DataTable GetTablesAsDataTable(string database, bool shouldOpenAndClose);
        bool TableExists(string tableName);
        string[] GetTableIndexes(string tableName);
        string[] GetTableIndexes(string tableName, bool shouldOpenAndClose);
        string[] GetTableSpatialIndexes(string tableName);
        string[] GetTableSpatialIndexes(string tableName, bool shouldOpenAndClose);
        bool TableIndexExists(string tableName, string indexName);
        string GetTableClusteredIndex(string tableName);
        string GetTableClusteredIndex(string tableName, bool shouldOpenAndClose);
        bool TableClusteredIndexExists(string tableName);
        bool ColumnExists(string tableName, string columnName);
        bool ColumnExists(string databaseName, string tableName, string columnName);
        bool ColumnExists(string tableName, string columnName, bool shouldOpenAndClose);
        bool ColumnExists(string databaseName, string tableName, string columnName, bool shouldOpenAndClose);
        void AddTableToDatabase(DataTable dataTable, bool createTable, bool insertData);
        void AddTableToDatabase(DataTable dataTable, bool createTable, bool insertData, bool AssumeFirstUniqeColumnAsPrimaryKey);
        void AddTableToDatabase(TableDefinition tableDefinition);
        void AddTableToDatabase(string tableName);
        void AddTableToDatabase(string tableName, string createSQL);
        void AddTableToDatabase(string tableName, bool includeUniqueIdentifier);
        void AddTablesToDatabase(string[] tableNames);
        void AddTablesToDatabase(string[] tableNames, bool includeUniqueIdentifier);
        void RemoveTableFromDatabase(string tableName);
        void RemoveIndexFromTable(string tableName, string indexName);
        void RemoveSpatialIndexFromTable(string tableName, string indexName);
        void RemoveConstraintFromTable(string tableName, string constraintName);
        void AddIndexToDatabase(string tableName, string createSQL);
        void AddViewToDatabase(string tableName, string createSQL);
        void AddColumnsToTable(string tableName, List<string> columnNames, List<DatabaseSuperDataType> dataTypes);
        void AddColumnsToTable(string tableName, List<string> columnNames, List<DatabaseSuperDataType> dataTypes, bool useIncrementalNames);
        void AddColumnsToTable(string tableName, List<string> columnNames, List<DatabaseSuperDataType> dataTypes, List<int> columnMaxLengths, List<int> columnPrecisions, bool useIncrementalNames);
        void AddColumnsToTable(string tableName, List<DataColumn> columns, bool useIncrementalNames);
        void AddColumnsToTable(string tableName, string[] columnNames, DatabaseSuperDataType[] dataTypes);
        void AddColumnsToTable(string tableName, string[] columnNames, DatabaseSuperDataType[] dataTypes, bool nullable, int maxLength, int precision);
        void AddColumnToTable(string tableName, string columnName, DatabaseSuperDataType dataType);
        void AddColumnToTable(string tableName, string columnName, DatabaseSuperDataType dataType, bool nullable, int maxLength, int precision);
        void AddStoredProcedureToDatabase(string sql);
    }
}
