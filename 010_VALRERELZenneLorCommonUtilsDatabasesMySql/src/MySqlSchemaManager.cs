using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;

namespace VALREREL.ZenneLor.Common.Utils.Databases.MySql
{
    /// <summary>
    /// Schema work on a MySQL (or MariaDB) database through INFORMATION_SCHEMA; the connection
    /// string's Database is the database worked on. Names are quoted with backticks.
    /// </summary>
    public class MySqlSchemaManager : AbstractSchemaManager
    {
        #region Constructors

        public MySqlSchemaManager()
            : this(null)
        {
        }

        public MySqlSchemaManager(string connectionString)
        {
            DataProviderType = DataProviderType.MySql;
            DatabaseType = DatabaseType.MySql;
            ConnectionString = connectionString;
            QueryManager = new QueryManager(DataProviderType, DatabaseType, ConnectionString);
        }

        #endregion

        #region Databases

        /// <summary>
        /// Creates the database the connection string names, through a connection to the server
        /// alone, unless it exists.
        /// </summary>
        public override void CreateDatabase()
        {
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(ConnectionString);
            string databaseName = builder.Database;
            if (String.IsNullOrEmpty(databaseName))
            {
                throw new Exception("The connection string names no database");
            }
            builder.Database = "";
            using (QueryManager serverQueryManager = new QueryManager(DataProviderType, DatabaseType, builder.ConnectionString))
            {
                serverQueryManager.ExecuteNonQuery(CommandType.Text, "CREATE DATABASE IF NOT EXISTS " + QuoteName(databaseName), true);
            }
        }

        public override string[] GetDatabases()
        {
            return GetDatabases(true);
        }

        public override string[] GetDatabases(bool shouldOpenAndClose)
        {
            return GetDatabases(shouldOpenAndClose, DatabaseNameListingOptions.DatabasesCurrentUserCanAccess);
        }

        /// <summary>
        /// MySQL lists only the databases the user has some privilege on, which is also what it
        /// owns, so both options give that list; the system schemas are left out.
        /// </summary>
        public override string[] GetDatabases(bool shouldOpenAndClose, DatabaseNameListingOptions opt)
        {
            return FirstColumn(Query("SELECT SCHEMA_NAME FROM INFORMATION_SCHEMA.SCHEMATA WHERE SCHEMA_NAME NOT IN ('information_schema', 'mysql', 'performance_schema', 'sys') ORDER BY SCHEMA_NAME", null, null));
        }

        #endregion

        #region Tables

        public override string[] GetTables()
        {
            return GetTables(true);
        }

        public override string[] GetTables(bool shouldOpenAndClose)
        {
            return GetTables(null, shouldOpenAndClose);
        }

        public override string[] GetTables(string database, bool shouldOpenAndClose)
        {
            return FirstColumn(TablesOf(database, "TABLE_NAME"));
        }

        public override DataTable GetTablesAsDataTable()
        {
            return GetTablesAsDataTable(true);
        }

        public override DataTable GetTablesAsDataTable(bool shouldOpenAndClose)
        {
            return GetTablesAsDataTable(null, shouldOpenAndClose);
        }

        /// <summary>
        /// TABLE_SCHEMA and TABLE_NAME columns, as the table choosers read them.
        /// </summary>
        public override DataTable GetTablesAsDataTable(string database, bool shouldOpenAndClose)
        {
            DataTable dataTable = TablesOf(database, "TABLE_SCHEMA, TABLE_NAME");
            dataTable.TableName = "Tables";
            return dataTable;
        }

        /// <summary>
        /// The base tables of the named database, or of the connection's when database is empty.
        /// </summary>
        private DataTable TablesOf(string database, string columns)
        {
            return Query("SELECT " + columns + " FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' AND TABLE_SCHEMA = " + SchemaExpression(database) + " ORDER BY TABLE_NAME", SchemaParameterNames(database), SchemaParameterValues(database, null));
        }

        #endregion

        #region Columns

        public override TableColumn[] GetColumns(string tableName)
        {
            return GetColumns(null, tableName, true);
        }

        public override TableColumn[] GetColumns(string tableName, bool shouldOpenAndClose)
        {
            return GetColumns(null, tableName, shouldOpenAndClose);
        }

        /// <summary>
        /// The table's columns in order, each with its type, nullability, length and key flag; an
        /// empty array for a table that doesn't exist.
        /// </summary>
        public override TableColumn[] GetColumns(string databaseName, string tableName, bool shouldOpenAndClose)
        {
            List<string> names = new List<string>(SchemaParameterNames(databaseName));
            names.Add("tableName");
            DataTable dataTable = Query("SELECT COLUMN_NAME, COLUMN_TYPE, IS_NULLABLE, CHARACTER_MAXIMUM_LENGTH, COLUMN_KEY FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = " + SchemaExpression(databaseName) + " AND TABLE_NAME = @tableName ORDER BY ORDINAL_POSITION", names.ToArray(), SchemaParameterValues(databaseName, tableName));

            MySqlTypeConverter converter = new MySqlTypeConverter();
            List<TableColumn> columns = new List<TableColumn>();
            foreach (DataRow row in dataTable.Rows)
            {
                object maxLength = row["CHARACTER_MAXIMUM_LENGTH"];
                TableColumn column = new TableColumn(Convert.ToString(row["COLUMN_NAME"]), converter.ToSuperTypeFromdbTypeString(Convert.ToString(row["COLUMN_TYPE"])), null, Convert.ToString(row["IS_NULLABLE"]) == "YES", maxLength == DBNull.Value ? -1 : (int)Math.Min(Convert.ToInt64(maxLength), int.MaxValue));
                column.IsPrimaryKey = Convert.ToString(row["COLUMN_KEY"]) == "PRI";
                columns.Add(column);
            }
            return columns.ToArray();
        }

        #endregion

        #region Indexes

        public override string[] GetTableIndexes(string tableName, bool shouldOpenAndClose)
        {
            return FirstColumn(Query("SELECT DISTINCT INDEX_NAME FROM INFORMATION_SCHEMA.STATISTICS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @tableName ORDER BY INDEX_NAME", new string[] { "tableName" }, new object[] { tableName }));
        }

        public override string[] GetTableSpatialIndexes(string tableName, bool shouldOpenAndClose)
        {
            return FirstColumn(Query("SELECT DISTINCT INDEX_NAME FROM INFORMATION_SCHEMA.STATISTICS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @tableName AND INDEX_TYPE = 'SPATIAL' ORDER BY INDEX_NAME", new string[] { "tableName" }, new object[] { tableName }));
        }

        /// <summary>
        /// InnoDB clusters a table on its primary key.
        /// </summary>
        public override string GetTableClusteredIndex(string tableName, bool shouldOpenAndClose)
        {
            string[] names = FirstColumn(Query("SELECT DISTINCT INDEX_NAME FROM INFORMATION_SCHEMA.STATISTICS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @tableName AND INDEX_NAME = 'PRIMARY'", new string[] { "tableName" }, new object[] { tableName }));
            return names.Length > 0 ? names[0] : null;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// This database's ALTER TABLE clause that adds a column.
        /// </summary>
        protected override string AddColumnKeyword
        {
            get { return "ADD COLUMN"; }
        }

        protected override string QuoteName(string name)
        {
            return "`" + (name ?? "").Replace("`", "``") + "`";
        }

        /// <summary>
        /// "`name` TYPE(length[,precision]) [NOT] NULL", the length given or the type's default.
        /// </summary>
        protected override string BuildColumnDefinition(string columnName, DatabaseSuperDataType dataType, bool nullable, int maxLength, int precision)
        {
            MySqlTypeConverter converter = new MySqlTypeConverter();
            string typeText = converter.GetTypeAsString(dataType);
            int length = maxLength > 0 ? maxLength : converter.GetDefaultLength(dataType);
            if (typeText == "DECIMAL")
            {
                typeText += "(" + length + "," + (precision >= 0 ? precision : converter.GetDefaultPrecision(dataType)) + ")";
            }
            else if (length > 0)
            {
                typeText += "(" + length + ")";
            }
            return QuoteName(columnName) + " " + typeText + (nullable ? " NULL" : " NOT NULL");
        }

        private static string SchemaExpression(string databaseName)
        {
            return String.IsNullOrEmpty(databaseName) ? "DATABASE()" : "@databaseName";
        }

        private static string[] SchemaParameterNames(string databaseName)
        {
            return String.IsNullOrEmpty(databaseName) ? new string[0] : new string[] { "databaseName" };
        }

        private static object[] SchemaParameterValues(string databaseName, string tableName)
        {
            List<object> values = new List<object>();
            if (!String.IsNullOrEmpty(databaseName))
            {
                values.Add(databaseName);
            }
            if (tableName != null)
            {
                values.Add(tableName);
            }
            return values.ToArray();
        }

        #endregion
    }
}
