using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;

namespace VALREREL.ZenneLor.Common.Databases.SqlServer
{
    /// <summary>
    /// Schema work on SQL Server through SqlClient: catalog reads over sys.* and
    /// INFORMATION_SCHEMA, and T-SQL DDL. Names compared in a WHERE clause go in as parameters;
    /// names in DDL are bracket-quoted. Every member opens the connection only when the caller has
    /// not, and then closes it again, so shouldOpenAndClose never closes a caller's open
    /// connection nor needs one.
    /// </summary>
    public class SqlServerSchemaManager : AbstractSchemaManager
    {
        #region Constructors

        /// <summary>
        /// An ODBC connection string, as OdbcSchemaManager hands over, is turned into SqlClient's
        /// form: its Driver and other ODBC-only keywords are dropped.
        /// </summary>
        public SqlServerSchemaManager(string connectionString)
        {
            DataProviderType = DataProviderType.SqlServer;
            DatabaseType = DatabaseType.SqlServer;
            ConnectionString = AsSqlClientConnectionString(connectionString);
            QueryManager = new QueryManager(DataProviderType, DatabaseType, ConnectionString);
        }

        #endregion

        #region Databases

        /// <summary>
        /// Creates the database the connection string's Initial Catalog names, through master,
        /// unless it already exists.
        /// </summary>
        public override void CreateDatabase()
        {
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);
                string databaseName = builder.InitialCatalog;
                if (string.IsNullOrEmpty(databaseName))
                {
                    throw new Exception("The connection string names no database (Initial Catalog)");
                }
                builder.InitialCatalog = "master";

                using (QueryManager masterQueryManager = new QueryManager(DataProviderType.SqlServer, DatabaseType.SqlServer, builder.ConnectionString))
                {
                    string sql = "IF DB_ID(" + masterQueryManager.BuildQueryBodyParameterText("databaseName") + ") IS NULL CREATE DATABASE " + QuoteName(databaseName);
                    masterQueryManager.CreateParameters(1);
                    masterQueryManager.AddParameters(0, masterQueryManager.BuildQueryParameterText("databaseName", "@databaseName"), databaseName);
                    masterQueryManager.ExecuteNonQuery(CommandType.Text, sql, true);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error creating database: " + e.Message, e);
            }
        }

        /// <summary>
        /// The databases the current login can use.
        /// </summary>
        public override string[] GetDatabases()
        {
            return GetDatabases(true, DatabaseNameListingOptions.DatabasesCurrentUserCanAccess);
        }

        public override string[] GetDatabases(bool shouldOpenAndClose)
        {
            return GetDatabases(shouldOpenAndClose, DatabaseNameListingOptions.DatabasesCurrentUserCanAccess);
        }

        public override string[] GetDatabases(DatabaseNameListingOptions opt)
        {
            return GetDatabases(true, opt);
        }

        /// <summary>
        /// DatabasesCurrentUserCanAccess lists those HAS_DBACCESS allows; DatabasesIOwnerOnly
        /// (OnlyAsDBOwner) those whose owner is the current login.
        /// </summary>
        public override string[] GetDatabases(bool shouldOpenAndClose, DatabaseNameListingOptions opt)
        {
            try
            {
                string sql;
                if (opt == DatabaseNameListingOptions.DatabasesIOwnerOnly)
                {
                    sql = "SELECT d.name FROM sys.databases d WHERE d.owner_sid = SUSER_SID() ORDER BY d.name";
                }
                else
                {
                    sql = "SELECT d.name FROM sys.databases d WHERE HAS_DBACCESS(d.name) = 1 ORDER BY d.name";
                }
                return FirstColumn(Query(sql, null, null));
            }
            catch (Exception e)
            {
                throw new Exception("Error getting databases: " + e.Message, e);
            }
        }

        #endregion

        #region Tables

        public override string[] GetTables()
        {
            return GetTables(null, true);
        }

        public override string[] GetTables(bool shouldOpenAndClose)
        {
            return GetTables(null, shouldOpenAndClose);
        }

        /// <summary>
        /// The base tables of the database, or of the connection's database when database is
        /// empty; a name that several schemas hold is listed once.
        /// </summary>
        public override string[] GetTables(string database, bool shouldOpenAndClose)
        {
            try
            {
                string sql = "SELECT DISTINCT t.TABLE_NAME FROM " + CatalogPrefix(database) + "INFORMATION_SCHEMA.TABLES t WHERE t.TABLE_TYPE = 'BASE TABLE' ORDER BY t.TABLE_NAME";
                return FirstColumn(Query(sql, null, null));
            }
            catch (Exception e)
            {
                throw new Exception("Error getting tables: " + e.Message, e);
            }
        }

        public override DataTable GetTablesAsDataTable()
        {
            return GetTablesAsDataTable(null, true);
        }

        public override DataTable GetTablesAsDataTable(bool shouldOpenAndClose)
        {
            return GetTablesAsDataTable(null, shouldOpenAndClose);
        }

        /// <summary>
        /// One row per base table with INFORMATION_SCHEMA's TABLE_CATALOG, TABLE_SCHEMA,
        /// TABLE_NAME and TABLE_TYPE columns, in that order.
        /// </summary>
        public override DataTable GetTablesAsDataTable(string database, bool shouldOpenAndClose)
        {
            try
            {
                string sql = "SELECT t.TABLE_CATALOG, t.TABLE_SCHEMA, t.TABLE_NAME, t.TABLE_TYPE FROM " + CatalogPrefix(database) + "INFORMATION_SCHEMA.TABLES t WHERE t.TABLE_TYPE = 'BASE TABLE' ORDER BY t.TABLE_SCHEMA, t.TABLE_NAME";
                DataTable dataTable = Query(sql, null, null);
                dataTable.TableName = "Tables";
                return dataTable;
            }
            catch (Exception e)
            {
                throw new Exception("Error getting tables: " + e.Message, e);
            }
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
        /// The columns of a table or view in column order, from databaseName's catalog when given.
        /// A missing table gives an empty array.
        /// </summary>
        public override TableColumn[] GetColumns(string databaseName, string tableName, bool shouldOpenAndClose)
        {
            if (tableName == null)
            {
                return null;
            }

            try
            {
                string catalog = CatalogPrefix(databaseName);
                string sql = "SELECT c.name AS COLUMN_NAME, COALESCE(bt.name, ty.name) AS DATA_TYPE,"
                    + " CASE WHEN c.max_length > 0 AND COALESCE(bt.name, ty.name) IN (N'nchar', N'nvarchar') THEN c.max_length / 2 ELSE c.max_length END AS MAX_LENGTH,"
                    + " c.is_nullable AS IS_NULLABLE,"
                    + " CAST(CASE WHEN EXISTS (SELECT 1 FROM " + catalog + "sys.indexes i JOIN " + catalog + "sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id"
                    + " WHERE i.object_id = c.object_id AND i.is_primary_key = 1 AND ic.column_id = c.column_id) THEN 1 ELSE 0 END AS bit) AS IS_PRIMARY_KEY"
                    + " FROM " + catalog + "sys.columns c"
                    + " JOIN " + catalog + "sys.types ty ON ty.user_type_id = c.user_type_id"
                    + " LEFT JOIN " + catalog + "sys.types bt ON bt.user_type_id = c.system_type_id"
                    + " WHERE c.object_id = " + ObjectIdExpression(catalog)
                    + " ORDER BY c.column_id";

                DataTable dataTable = Query(sql, TableParameterNames(), TableParameterValues(databaseName, tableName));

                IDataProviderTypeConverterManager converter = DataProviderTypeConverterManagerFactory.GetDataProviderTypeConverterManager(DataProviderType.SqlServer);
                TableColumn[] columns = new TableColumn[dataTable.Rows.Count];
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    DataRow row = dataTable.Rows[i];
                    TableColumn column = new TableColumn(Convert.ToString(row["COLUMN_NAME"]), converter.ToSuperTypeFromdbTypeString(Convert.ToString(row["DATA_TYPE"])));
                    column.MaxLength = Convert.ToInt32(row["MAX_LENGTH"]);
                    column.AllowDBNull = Convert.ToBoolean(row["IS_NULLABLE"]);
                    column.IsPrimaryKey = Convert.ToBoolean(row["IS_PRIMARY_KEY"]);
                    columns[i] = column;
                }
                return columns;
            }
            catch (Exception e)
            {
                throw new Exception("Error getting columns: " + e.Message, e);
            }
        }

        #endregion

        #region Indexes

        public override string[] GetTableIndexes(string tableName, bool shouldOpenAndClose)
        {
            try
            {
                string sql = "SELECT i.name FROM sys.indexes i WHERE i.object_id = " + ObjectIdExpression("") + " AND i.name IS NOT NULL AND i.is_hypothetical = 0 ORDER BY i.name";
                return FirstColumn(Query(sql, TableParameterNames(), TableParameterValues(null, tableName)));
            }
            catch (Exception e)
            {
                throw new Exception("Error getting table indexes: " + e.Message, e);
            }
        }

        public override string[] GetTableSpatialIndexes(string tableName, bool shouldOpenAndClose)
        {
            try
            {
                string sql = "SELECT i.name FROM sys.indexes i WHERE i.object_id = " + ObjectIdExpression("") + " AND i.type = 4 ORDER BY i.name";
                return FirstColumn(Query(sql, TableParameterNames(), TableParameterValues(null, tableName)));
            }
            catch (Exception e)
            {
                throw new Exception("Error getting table spatial indexes: " + e.Message, e);
            }
        }

        /// <summary>
        /// The clustered (rowstore or columnstore) index's name, or null when the table is a heap.
        /// </summary>
        public override string GetTableClusteredIndex(string tableName, bool shouldOpenAndClose)
        {
            try
            {
                string sql = "SELECT TOP (1) i.name FROM sys.indexes i WHERE i.object_id = " + ObjectIdExpression("") + " AND i.type IN (1, 5)";
                string[] names = FirstColumn(Query(sql, TableParameterNames(), TableParameterValues(null, tableName)));
                return names.Length > 0 ? names[0] : null;
            }
            catch (Exception e)
            {
                throw new Exception("Error getting table clustered index: " + e.Message, e);
            }
        }

        /// <summary>
        /// An index that backs a PRIMARY KEY or UNIQUE constraint is dropped with its constraint;
        /// any other with DROP INDEX.
        /// </summary>
        public override void RemoveIndexFromTable(string tableName, string indexName)
        {
            bool opened = OpenIfClosed();
            try
            {
                string sql = "SELECT CAST(CASE WHEN i.is_primary_key = 1 OR i.is_unique_constraint = 1 THEN 1 ELSE 0 END AS bit) AS IS_CONSTRAINT FROM sys.indexes i WHERE i.object_id = " + ObjectIdExpression("")
                    + " AND i.name = " + QueryManager.BuildQueryBodyParameterText("indexName");
                string[] names = { "tableName", "qualifiedTableName", "indexName" };
                object[] values = { tableName, tableName, indexName };
                DataTable dataTable = Query(sql, names, values);

                if (dataTable.Rows.Count > 0 && Convert.ToBoolean(dataTable.Rows[0]["IS_CONSTRAINT"]))
                {
                    ExecuteNonQuery("ALTER TABLE " + QuoteName(tableName) + " DROP CONSTRAINT " + QuoteName(indexName));
                }
                else
                {
                    ExecuteNonQuery("DROP INDEX " + QuoteName(indexName) + " ON " + QuoteName(tableName));
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error removing index from table: " + e.Message, e);
            }
            finally
            {
                if (opened)
                {
                    Close();
                }
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// "[database]." to reach another database's catalog, or empty for the connection's own.
        /// </summary>
        private string CatalogPrefix(string databaseName)
        {
            return string.IsNullOrEmpty(databaseName) ? "" : QuoteName(databaseName) + ".";
        }

        /// <summary>
        /// SQL giving the object_id of @tableName in the catalog: a table or view of that exact
        /// name, the caller's default schema first, then dbo; failing that @qualifiedTableName read
        /// as a multi-part name such as dbo.roads.
        /// </summary>
        private string ObjectIdExpression(string catalog)
        {
            return "COALESCE((SELECT TOP (1) o.object_id FROM " + catalog + "sys.objects o JOIN " + catalog + "sys.schemas s ON s.schema_id = o.schema_id"
                + " WHERE o.name = " + QueryManager.BuildQueryBodyParameterText("tableName") + " AND o.type IN ('U', 'V')"
                + " ORDER BY CASE WHEN s.name = SCHEMA_NAME() THEN 0 WHEN s.name = N'dbo' THEN 1 ELSE 2 END, s.name),"
                + " OBJECT_ID(" + QueryManager.BuildQueryBodyParameterText("qualifiedTableName") + "))";
        }

        private static string[] TableParameterNames()
        {
            return new string[] { "tableName", "qualifiedTableName" };
        }

        /// <summary>
        /// The values for ObjectIdExpression. In another database a bare name is looked up in
        /// that database's default schema ([db]..name).
        /// </summary>
        private object[] TableParameterValues(string databaseName, string tableName)
        {
            string qualifiedTableName = tableName;
            if (!string.IsNullOrEmpty(databaseName))
            {
                qualifiedTableName = QuoteName(databaseName) + (tableName.IndexOf('.') >= 0 ? "." : "..") + tableName;
            }
            return new object[] { tableName, qualifiedTableName };
        }

        /// <summary>
        /// "[name] type NULL" or "... NOT NULL".
        /// </summary>
        protected override string BuildColumnDefinition(string columnName, DatabaseSuperDataType dataType, bool nullable, int maxLength, int precision)
        {
            return QuoteName(columnName) + " " + BuildColumnType(dataType, maxLength, precision) + (nullable ? " NULL" : " NOT NULL");
        }

        /// <summary>
        /// The converter's type text. A character or binary type without a length gets maxLength,
        /// else the converter's default length, else max; past SQL Server's limit (8000 bytes,
        /// 4000 for n-types) it becomes the var type's max. decimal and numeric take precision
        /// when it is 1 to 38.
        /// </summary>
        private string BuildColumnType(DatabaseSuperDataType dataType, int maxLength, int precision)
        {
            IDatabaseTypeConverterManager converter = DatabaseTypeConverter;
            string typeText = converter.GetTypeAsString(dataType);
            if (string.IsNullOrEmpty(typeText))
            {
                throw new Exception("SQL Server has no column type for " + dataType);
            }
            typeText = typeText.Trim();
            if (typeText.IndexOf('(') >= 0)
            {
                return typeText;
            }

            string typeName = typeText.ToLowerInvariant();
            switch (typeName)
            {
                case "char":
                case "varchar":
                case "binary":
                case "varbinary":
                case "nchar":
                case "nvarchar":
                    {
                        bool national = typeName.StartsWith("n", StringComparison.Ordinal);
                        int limit = national ? 4000 : 8000;
                        int length = maxLength > 0 ? maxLength : converter.GetDefaultLength(dataType);
                        bool variable = typeName.Contains("var");
                        string variableName = national ? "nvarchar" : typeName.Contains("char") ? "varchar" : "varbinary";
                        if (length > limit)
                        {
                            return variableName + "(max)";
                        }
                        if (length > 0)
                        {
                            return typeText + "(" + length + ")";
                        }
                        return variable ? typeText + "(max)" : typeText;
                    }
                case "decimal":
                case "numeric":
                    return precision >= 1 && precision <= 38 ? typeText + "(" + precision + ")" : typeText;
                default:
                    return typeText;
            }
        }

        /// <summary>
        /// SqlClient takes ODBC's Server, Database, Uid, Pwd and Trusted_Connection as synonyms, so
        /// an ODBC string needs only its Driver and ODBC-only keywords dropped; a DSN, which only
        /// ODBC can resolve, is refused. Any string without a Driver is kept as given.
        /// </summary>
        private static string AsSqlClientConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                return connectionString;
            }

            DbConnectionStringBuilder odbcBuilder = new DbConnectionStringBuilder(true);
            try
            {
                odbcBuilder.ConnectionString = connectionString;
            }
            catch (ArgumentException)
            {
                // Not ODBC syntax, so SqlConnection judges it as given.
                return connectionString;
            }
            if (!odbcBuilder.ContainsKey("Driver"))
            {
                return connectionString;
            }
            if (odbcBuilder.ContainsKey("DSN") || odbcBuilder.ContainsKey("FileDSN"))
            {
                throw new Exception("SQL Server schema work needs the server named in the connection string, not a DSN: " + connectionString);
            }

            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder();
            foreach (string keyword in odbcBuilder.Keys)
            {
                if (sqlBuilder.ContainsKey(keyword))
                {
                    // ODBC braces a value holding ; or }, doubling each }; SqlClient wants it bare.
                    string value = Convert.ToString(odbcBuilder[keyword]);
                    if (value.Length >= 2 && value.StartsWith("{", StringComparison.Ordinal) && value.EndsWith("}", StringComparison.Ordinal))
                    {
                        value = value.Substring(1, value.Length - 2).Replace("}}", "}");
                    }
                    sqlBuilder[keyword] = value;
                }
            }
            return sqlBuilder.ConnectionString;
        }

        #endregion
    }
}
