using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;

namespace VALREREL.ZenneLor.Common.Utils.Databases.TeraData
{
    /// <summary>
    /// Schema work on Teradata through the .NET Data Provider for Teradata, which QueryManager
    /// loads by name: catalog reads over the DBC views (DatabasesV, TablesV, ColumnsV, IndicesV)
    /// and Teradata DDL. The connection string's Database is the session's default database,
    /// which a member given no database works on. Values compared in a WHERE clause go in as ?
    /// parameters; names in DDL are double-quoted. Every member opens the connection only when the
    /// caller has not, and then closes it again.
    /// </summary>
    public class TeradataSchemaManager : AbstractSchemaManager
    {
        #region Constants

        private static readonly string[] DatabaseKeywords = { "Database" };
        private static readonly string[] UserKeywords = { "User Id", "UserId", "UID", "User" };

        /// <summary>
        /// DBC.ColumnsV's CharType of a column stored as two-byte characters: UNICODE and GRAPHIC.
        /// </summary>
        private const int CharTypeUnicode = 2;
        private const int CharTypeGraphic = 4;

        /// <summary>
        /// The longest CHAR or VARCHAR, in characters, of each character set; longer text is a
        /// CLOB. BYTE and VARBYTE share the Latin limit in bytes.
        /// </summary>
        private const int LatinCharacterLimit = 64000;
        private const int UnicodeCharacterLimit = 32000;

        #endregion

        #region Fields

        private readonly TeradataTypeConverter _TypeConverter = new TeradataTypeConverter();

        #endregion

        #region Constructors

        public TeradataSchemaManager()
            : this(null)
        {
        }

        public TeradataSchemaManager(string connectionString)
        {
            DataProviderType = DataProviderType.Teradata;
            DatabaseType = DatabaseType.Teradata;
            ConnectionString = connectionString;
            QueryManager = new QueryManager(DataProviderType, DatabaseType, ConnectionString);
        }

        #endregion

        #region Databases

        /// <summary>
        /// Creates the database the connection string's Database names, owned by its user, with
        /// 100 MB of permanent space, through a connection that names no database; unless it
        /// exists.
        /// </summary>
        public override void CreateDatabase()
        {
            try
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = ConnectionString ?? "";
                string databaseName = GetValue(builder, DatabaseKeywords);
                if (string.IsNullOrEmpty(databaseName))
                {
                    throw new Exception("The connection string names no database (Database)");
                }
                string ownerName = GetValue(builder, UserKeywords);
                foreach (string keyword in DatabaseKeywords)
                {
                    builder.Remove(keyword);
                }

                using (QueryManager serverQueryManager = new QueryManager(DataProviderType, DatabaseType, builder.ConnectionString))
                {
                    serverQueryManager.Open();
                    try
                    {
                        serverQueryManager.CreateParameters(1);
                        serverQueryManager.AddParameters(0, serverQueryManager.BuildQueryParameterText("databaseName", "@databaseName"), databaseName);
                        object count = serverQueryManager.ExecuteScalar(CommandType.Text, BuildDatabaseExistsQuery(serverQueryManager), false);
                        serverQueryManager.Parameters = null;

                        if (Convert.ToInt64(count) == 0)
                        {
                            serverQueryManager.ExecuteNonQuery(CommandType.Text, TeradataSql.BuildCreateDatabaseStatement(databaseName, ownerName, TeradataSql.DefaultPermSpace), false);
                        }
                    }
                    finally
                    {
                        serverQueryManager.Close();
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error creating database: " + e.Message, e);
            }
        }

        /// <summary>
        /// The databases (and users, which hold tables too) the session user can see.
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
        /// DatabasesCurrentUserCanAccess lists every database DBC.DatabasesV shows the user;
        /// DatabasesIOwnerOnly (OnlyAsDBOwner) those the user owns.
        /// </summary>
        public override string[] GetDatabases(bool shouldOpenAndClose, DatabaseNameListingOptions opt)
        {
            try
            {
                return FirstColumn(Query(BuildDatabasesQuery(opt), null, null));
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
        /// The tables of the database, or of the session's default database when database is
        /// empty.
        /// </summary>
        public override string[] GetTables(string database, bool shouldOpenAndClose)
        {
            try
            {
                List<object> values = new List<object>();
                string sql = BuildTablesQuery(database, values);
                return FirstColumn(Query(sql, ParameterNames(values.Count), values.ToArray()));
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
        /// One row per table with TABLE_SCHEMA (its database), TABLE_NAME and TABLE_TYPE
        /// ("TABLE"), in that order.
        /// </summary>
        public override DataTable GetTablesAsDataTable(string database, bool shouldOpenAndClose)
        {
            try
            {
                List<object> values = new List<object>();
                string sql = BuildTablesAsDataTableQuery(database, values);
                DataTable dataTable = Query(sql, ParameterNames(values.Count), values.ToArray());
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
        /// The columns of a table or view in column order, from databaseName or the session's
        /// default database. A column of the table's primary key, or of its unique primary index
        /// when it has no primary key, is marked IsPrimaryKey. Character lengths are in
        /// characters; a DECIMAL's MaxLength is its digits. A missing table gives an empty array.
        /// </summary>
        public override TableColumn[] GetColumns(string databaseName, string tableName, bool shouldOpenAndClose)
        {
            if (tableName == null)
            {
                return null;
            }

            bool opened = OpenIfClosed();
            try
            {
                List<object> values = new List<object>();
                string sql = BuildColumnsQuery(databaseName, tableName, values);
                DataTable columns = Query(sql, ParameterNames(values.Count), values.ToArray());

                values.Clear();
                sql = BuildKeyColumnsQuery(databaseName, tableName, values);
                List<string> keyNames = KeyColumnNames(Query(sql, ParameterNames(values.Count), values.ToArray()));

                TableColumn[] ret = new TableColumn[columns.Rows.Count];
                for (int i = 0; i < columns.Rows.Count; i++)
                {
                    ret[i] = ToTableColumn(columns.Rows[i], keyNames);
                }
                return ret;
            }
            catch (Exception e)
            {
                throw new Exception("Error getting columns: " + e.Message, e);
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

        #region Indexes

        /// <summary>
        /// The named indexes of the table in the session's default database; Teradata's unnamed
        /// ones (most primary indexes) have no name to list or drop.
        /// </summary>
        public override string[] GetTableIndexes(string tableName, bool shouldOpenAndClose)
        {
            try
            {
                List<object> values = new List<object>();
                string sql = BuildIndexesQuery(tableName, values);
                return FirstColumn(Query(sql, ParameterNames(values.Count), values.ToArray()));
            }
            catch (Exception e)
            {
                throw new Exception("Error getting table indexes: " + e.Message, e);
            }
        }

        #endregion

        #region SQL text

        /// <summary>
        /// SELECT COUNT(*) FROM DBC.DatabasesV WHERE DatabaseName = ?
        /// </summary>
        private static string BuildDatabaseExistsQuery(IQueryManager queryManager)
        {
            return "SELECT COUNT(*) FROM DBC.DatabasesV d WHERE d.DatabaseName = " + queryManager.BuildQueryBodyParameterText("databaseName");
        }

        private static string BuildDatabasesQuery(DatabaseNameListingOptions opt)
        {
            string sql = "SELECT TRIM(d.DatabaseName) FROM DBC.DatabasesV d";
            if (opt == DatabaseNameListingOptions.DatabasesIOwnerOnly)
            {
                sql += " WHERE d.OwnerName = USER";
            }
            return sql + " ORDER BY d.DatabaseName";
        }

        private string BuildTablesQuery(string database, List<object> values)
        {
            return "SELECT TRIM(t.TableName) FROM DBC.TablesV t WHERE t.TableKind = 'T' AND " + DatabaseCondition("t", database, values) + " ORDER BY t.TableName";
        }

        private string BuildTablesAsDataTableQuery(string database, List<object> values)
        {
            return "SELECT TRIM(t.DatabaseName) AS \"TABLE_SCHEMA\", TRIM(t.TableName) AS \"TABLE_NAME\", 'TABLE' AS \"TABLE_TYPE\" FROM DBC.TablesV t WHERE t.TableKind = 'T' AND " + DatabaseCondition("t", database, values) + " ORDER BY t.DatabaseName, t.TableName";
        }

        private string BuildColumnsQuery(string databaseName, string tableName, List<object> values)
        {
            string condition = DatabaseCondition("c", databaseName, values);
            values.Add(tableName);
            return "SELECT TRIM(c.ColumnName) AS ColumnName, c.ColumnType, c.ColumnLength, c.DecimalTotalDigits, c.Nullable, c.CharType FROM DBC.ColumnsV c WHERE " + condition
                + " AND c.TableName = " + QueryManager.BuildQueryBodyParameterText("tableName") + " ORDER BY c.ColumnId";
        }

        /// <summary>
        /// The columns of the primary key (IndexType K) and of a primary index (P, or Q when
        /// partitioned).
        /// </summary>
        private string BuildKeyColumnsQuery(string databaseName, string tableName, List<object> values)
        {
            string condition = DatabaseCondition("i", databaseName, values);
            values.Add(tableName);
            return "SELECT TRIM(i.ColumnName) AS ColumnName, i.IndexType, i.UniqueFlag FROM DBC.IndicesV i WHERE " + condition
                + " AND i.TableName = " + QueryManager.BuildQueryBodyParameterText("tableName") + " AND i.IndexType IN ('K', 'P', 'Q') ORDER BY i.IndexNumber, i.ColumnPosition";
        }

        private string BuildIndexesQuery(string tableName, List<object> values)
        {
            string condition = DatabaseCondition("i", null, values);
            values.Add(tableName);
            return "SELECT DISTINCT TRIM(i.IndexName) FROM DBC.IndicesV i WHERE " + condition
                + " AND i.TableName = " + QueryManager.BuildQueryBodyParameterText("tableName") + " AND i.IndexName IS NOT NULL ORDER BY 1";
        }

        /// <summary>
        /// "alias.DatabaseName = ?" with the name added to values, or "= DATABASE" (the session's
        /// default database) when none is given.
        /// </summary>
        private string DatabaseCondition(string alias, string databaseName, List<object> values)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                return alias + ".DatabaseName = DATABASE";
            }
            values.Add(databaseName);
            return alias + ".DatabaseName = " + QueryManager.BuildQueryBodyParameterText("databaseName");
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Double-quotes an identifier, doubling any inner quote: a"b becomes "a""b".
        /// </summary>
        protected override string QuoteName(string name)
        {
            return TeradataSql.QuoteName(name);
        }

        /// <summary>
        /// "name" type, with NOT NULL when required; Teradata columns are nullable by default.
        /// </summary>
        protected override string BuildColumnDefinition(string columnName, DatabaseSuperDataType dataType, bool nullable, int maxLength, int precision)
        {
            return QuoteName(columnName) + " " + BuildColumnType(dataType, maxLength, precision) + (nullable ? "" : " NOT NULL");
        }

        /// <summary>
        /// The converter's type text. CHAR and VARCHAR get maxLength, else the default length, and
        /// past Teradata's limit (64000 characters, 32000 in Unicode) become CLOB; the national
        /// types add CHARACTER SET UNICODE. BYTE and VARBYTE past 64000 bytes become BLOB.
        /// DECIMAL takes maxLength digits (1 to 38, else the default) and precision decimal places
        /// (else the default, at most the digits). TIME and TIMESTAMP take precision when it is 0
        /// to 6.
        /// </summary>
        private string BuildColumnType(DatabaseSuperDataType dataType, int maxLength, int precision)
        {
            string typeText = _TypeConverter.GetTypeAsString(dataType).Trim();
            if (typeText.IndexOf('(') >= 0)
            {
                return typeText;
            }

            bool national = IsNationalType(dataType);
            string characterSet = national ? " CHARACTER SET UNICODE" : "";
            int length = maxLength > 0 ? maxLength : _TypeConverter.GetDefaultLength(dataType);
            bool fractionalSeconds = precision >= 0 && precision <= 6;

            switch (typeText)
            {
                case "CHAR":
                case "VARCHAR":
                    if (length > (national ? UnicodeCharacterLimit : LatinCharacterLimit))
                    {
                        return "CLOB" + characterSet;
                    }
                    return typeText + "(" + (length > 0 ? length : 1) + ")" + characterSet;
                case "CLOB":
                    return typeText + characterSet;
                case "BYTE":
                case "VARBYTE":
                    if (length > LatinCharacterLimit)
                    {
                        return "BLOB";
                    }
                    return typeText + "(" + (length > 0 ? length : 1) + ")";
                case "DECIMAL":
                case "NUMERIC":
                    {
                        int digits = maxLength >= 1 && maxLength <= 38 ? maxLength : _TypeConverter.GetDefaultLength(dataType);
                        int scale = precision >= 0 && precision <= digits ? precision : Math.Min(_TypeConverter.GetDefaultPrecision(dataType), digits);
                        return typeText + "(" + digits + ", " + scale + ")";
                    }
                case "TIME":
                case "TIMESTAMP":
                    return fractionalSeconds ? typeText + "(" + precision + ")" : typeText;
                case "TIMESTAMP WITH TIME ZONE":
                    return fractionalSeconds ? "TIMESTAMP(" + precision + ") WITH TIME ZONE" : typeText;
                default:
                    return typeText;
            }
        }

        /// <summary>
        /// The super types of Unicode text, which Teradata stores as CHARACTER SET UNICODE.
        /// </summary>
        private static bool IsNationalType(DatabaseSuperDataType dataType)
        {
            switch (dataType)
            {
                case DatabaseSuperDataType.BSTR:
                case DatabaseSuperDataType.LongVarWChar:
                case DatabaseSuperDataType.NChar:
                case DatabaseSuperDataType.NText:
                case DatabaseSuperDataType.NVarChar:
                case DatabaseSuperDataType.String:
                case DatabaseSuperDataType.VarWChar:
                case DatabaseSuperDataType.WChar:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A column from one DBC.ColumnsV row. A view's column may have no ColumnType and is
        /// read as VARCHAR.
        /// </summary>
        private TableColumn ToTableColumn(DataRow row, List<string> keyNames)
        {
            string columnName = Convert.ToString(row["ColumnName"]).Trim();
            string columnType = row["ColumnType"] == DBNull.Value ? "" : Convert.ToString(row["ColumnType"]).Trim();
            DatabaseSuperDataType dataType = columnType.Length > 0 ? _TypeConverter.ToSuperTypeFromdbTypeString(columnType) : DatabaseSuperDataType.VarChar;

            int charType = row["CharType"] == DBNull.Value ? 0 : Convert.ToInt32(row["CharType"]);
            bool twoByteCharacters = charType == CharTypeUnicode || charType == CharTypeGraphic;
            if (twoByteCharacters)
            {
                dataType = AsNationalType(dataType);
            }

            int columnLength = row["ColumnLength"] == DBNull.Value ? -1 : Convert.ToInt32(row["ColumnLength"]);
            int maxLength = columnLength;
            if (DatabaseDataTypes.IsTextType(dataType) && columnLength > 0 && twoByteCharacters)
            {
                maxLength = columnLength / 2;
            }
            else if (dataType == DatabaseSuperDataType.Decimal || dataType == DatabaseSuperDataType.Numeric)
            {
                int digits = row["DecimalTotalDigits"] == DBNull.Value ? -1 : Convert.ToInt32(row["DecimalTotalDigits"]);
                maxLength = digits > 0 ? digits : -1;
            }

            TableColumn column = new TableColumn(columnName, dataType);
            column.MaxLength = maxLength;
            column.AllowDBNull = !string.Equals(Convert.ToString(row["Nullable"]).Trim(), "N", StringComparison.OrdinalIgnoreCase);
            column.IsPrimaryKey = keyNames.Exists(k => string.Equals(k, columnName, StringComparison.OrdinalIgnoreCase));
            return column;
        }

        private static DatabaseSuperDataType AsNationalType(DatabaseSuperDataType dataType)
        {
            switch (dataType)
            {
                case DatabaseSuperDataType.Char:
                    return DatabaseSuperDataType.NChar;
                case DatabaseSuperDataType.VarChar:
                    return DatabaseSuperDataType.NVarChar;
                case DatabaseSuperDataType.Text:
                    return DatabaseSuperDataType.NText;
                default:
                    return dataType;
            }
        }

        /// <summary>
        /// The primary key's columns (IndexType K); without a primary key, those of a unique
        /// primary index.
        /// </summary>
        private static List<string> KeyColumnNames(DataTable keyColumns)
        {
            List<string> primaryKey = new List<string>();
            List<string> uniquePrimaryIndex = new List<string>();
            foreach (DataRow row in keyColumns.Rows)
            {
                string columnName = Convert.ToString(row["ColumnName"]).Trim();
                string indexType = Convert.ToString(row["IndexType"]).Trim();
                if (indexType == "K")
                {
                    primaryKey.Add(columnName);
                }
                else if (string.Equals(Convert.ToString(row["UniqueFlag"]).Trim(), "Y", StringComparison.OrdinalIgnoreCase))
                {
                    uniquePrimaryIndex.Add(columnName);
                }
            }
            return primaryKey.Count > 0 ? primaryKey : uniquePrimaryIndex;
        }

        /// <summary>
        /// Names for count positional parameters: p0, p1, ...
        /// </summary>
        private static string[] ParameterNames(int count)
        {
            string[] names = new string[count];
            for (int i = 0; i < count; i++)
            {
                names[i] = "p" + i;
            }
            return names;
        }

        /// <summary>
        /// The value of the first of the keywords the connection string has, or null.
        /// </summary>
        private static string GetValue(DbConnectionStringBuilder builder, string[] keywords)
        {
            foreach (string keyword in keywords)
            {
                object value;
                if (builder.TryGetValue(keyword, out value) && value != null && Convert.ToString(value).Length > 0)
                {
                    return Convert.ToString(value);
                }
            }
            return null;
        }

        #endregion
    }
}
