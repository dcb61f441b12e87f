using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Text;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;

namespace VALREREL.ZenneLor.Common.Databases.OleDb
{
    /// <summary>
    /// Schema work on Access over OLE DB (Jet, or ACE for .accdb), and on the dBASE, Excel and
    /// text files Jet reaches through Extended Properties. The catalog is read with
    /// GetOleDbSchemaTable and changed with Jet DDL, names in brackets. Creating an Access
    /// database needs ADOX, so it goes to the Access plug-in. Every member opens the connection
    /// only when the caller has not, and then closes it again.
    /// </summary>
    public class OleDbSchemaManager : AbstractSchemaManager
    {
        #region Constants

        private const string AccessPluginFileName = "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll";
        private const string AccessSchemaManagerTypeName = "VALREREL.ZenneLor.Common.Databases.Access.AccessSchemaManager";

        /// <summary>
        /// DBCOLUMNFLAGS_ISLONG: Jet reports a Memo as WChar and an OLE Object as Binary with this
        /// flag set.
        /// </summary>
        private const long ColumnFlagIsLong = 0x80;

        #endregion

        #region Constructors

        /// <summary>
        /// DatabaseType is Access2007 for the ACE provider and Access otherwise, so the Access type
        /// converter names the Jet DDL types.
        /// </summary>
        public OleDbSchemaManager(string pathToDatabaseDLLs, string connectionString)
        {
            DataProviderType = DataProviderType.OleDb;
            ConnectionString = connectionString;
            PathToDatabaseDLLs = pathToDatabaseDLLs;
            DatabaseType = GetDatabaseType(connectionString);
            QueryManager = new QueryManager(DataProviderType, DatabaseType, ConnectionString);
        }

        #endregion

        #region Databases

        /// <summary>
        /// An Access file is made by the Access plug-in. A dBASE or text database is the folder
        /// Data Source names, and an Excel workbook is written by Jet with its first table, so for
        /// those only the folder is made.
        /// </summary>
        public override void CreateDatabase()
        {
            string extendedProperties = GetConnectionStringValue(ConnectionString, "Extended Properties");
            if (string.IsNullOrEmpty(extendedProperties))
            {
                if (string.IsNullOrEmpty(PathToDatabaseDLLs))
                {
                    throw new Exception("Creating an Access database needs the path to " + AccessPluginFileName);
                }
                Assembly assyAccess = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, AccessPluginFileName));
                ISchemaManager smAccess = (ISchemaManager)assyAccess.CreateInstance(AccessSchemaManagerTypeName, true, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { DataProviderType.OleDb, ConnectionString }, null, null);
                if (smAccess == null)
                {
                    throw new Exception(AccessPluginFileName + " has no " + AccessSchemaManagerTypeName);
                }
                smAccess.CreateDatabase();
            }
            else if (extendedProperties.IndexOf("Excel", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                string workbook = GetConnectionStringValue(ConnectionString, "Data Source");
                string folder = string.IsNullOrEmpty(workbook) ? null : Path.GetDirectoryName(workbook);
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }
            else
            {
                base.CreateDatabase();
            }
        }

        /// <summary>
        /// A file connection reaches one database: the Data Source it names.
        /// </summary>
        public override string[] GetDatabases()
        {
            return GetDatabases(true);
        }

        public override string[] GetDatabases(bool shouldOpenAndClose)
        {
            string dataSource = GetConnectionStringValue(ConnectionString, "Data Source");
            return string.IsNullOrEmpty(dataSource) ? new string[0] : new string[] { dataSource };
        }

        #endregion

        #region Tables

        public override string[] GetTables()
        {
            return GetTables(true);
        }

        /// <summary>
        /// User tables only; views and system tables are left out.
        /// </summary>
        public override string[] GetTables(bool shouldOpenAndClose)
        {
            List<string> tables = new List<string>();
            foreach (DataRow row in GetTablesAsDataTable(shouldOpenAndClose).Rows)
            {
                string tableName = Convert.ToString(row["TABLE_NAME"]);
                if (tableName.Length > 0)
                {
                    tables.Add(tableName);
                }
            }
            return tables.ToArray();
        }

        public override DataTable GetTablesAsDataTable()
        {
            return GetTablesAsDataTable(true);
        }

        /// <summary>
        /// The OLE DB Tables rowset restricted to TABLE_TYPE "TABLE": TABLE_CATALOG, TABLE_SCHEMA,
        /// TABLE_NAME, TABLE_TYPE, then the provider's other columns.
        /// </summary>
        public override DataTable GetTablesAsDataTable(bool shouldOpenAndClose)
        {
            try
            {
                DataTable dataTable = GetSchema(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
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
            return GetColumns(tableName, true);
        }

        /// <summary>
        /// The columns in table order, typed through the OLE DB type converter from DATA_TYPE
        /// (index 11 of the Columns rowset). A missing table gives an empty array.
        /// </summary>
        public override TableColumn[] GetColumns(string tableName, bool shouldOpenAndClose)
        {
            if (tableName == null)
            {
                return null;
            }

            bool opened = OpenIfClosed();
            try
            {
                DataTable columns = GetSchema(OleDbSchemaGuid.Columns, new object[] { null, null, tableName, null });
                DataTable keys = GetSchema(OleDbSchemaGuid.Primary_Keys, new object[] { null, null, tableName });

                List<string> keyNames = new List<string>();
                foreach (DataRow key in keys.Rows)
                {
                    keyNames.Add(Convert.ToString(key["COLUMN_NAME"]));
                }

                IDataProviderTypeConverterManager converter = DataProviderTypeConverterManagerFactory.GetDataProviderTypeConverterManager(DataProviderType.OleDb);
                DataRow[] rows = columns.Select("", "ORDINAL_POSITION");
                TableColumn[] ret = new TableColumn[rows.Length];
                for (int i = 0; i < rows.Length; i++)
                {
                    DataRow row = rows[i];
                    string columnName = Convert.ToString(row["COLUMN_NAME"]);
                    OleDbType oleDbType = (OleDbType)Convert.ToInt32(row["DATA_TYPE"]);
                    bool isLong = row["COLUMN_FLAGS"] != DBNull.Value && (Convert.ToInt64(row["COLUMN_FLAGS"]) & ColumnFlagIsLong) != 0;
                    if (isLong)
                    {
                        oleDbType = AsLongType(oleDbType);
                    }

                    TableColumn column = new TableColumn(columnName, converter.ToSuperType(oleDbType));
                    column.AllowDBNull = row["IS_NULLABLE"] == DBNull.Value || Convert.ToBoolean(row["IS_NULLABLE"]);
                    column.MaxLength = !isLong && row["CHARACTER_MAXIMUM_LENGTH"] != DBNull.Value ? (int)Math.Min(int.MaxValue, Convert.ToInt64(row["CHARACTER_MAXIMUM_LENGTH"])) : -1;
                    column.IsPrimaryKey = keyNames.Exists(k => string.Equals(k, columnName, StringComparison.OrdinalIgnoreCase));
                    ret[i] = column;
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
        /// The table's index names from the Indexes rowset, which has a row per indexed column.
        /// </summary>
        public override string[] GetTableIndexes(string tableName, bool shouldOpenAndClose)
        {
            try
            {
                return IndexNames(tableName, false);
            }
            catch (Exception e)
            {
                throw new Exception("Error getting table indexes: " + e.Message, e);
            }
        }

        /// <summary>
        /// The index the Indexes rowset marks CLUSTERED, or null.
        /// </summary>
        public override string GetTableClusteredIndex(string tableName, bool shouldOpenAndClose)
        {
            try
            {
                string[] names = IndexNames(tableName, true);
                return names.Length > 0 ? names[0] : null;
            }
            catch (Exception e)
            {
                throw new Exception("Error getting table clustered index: " + e.Message, e);
            }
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

        private static DatabaseType GetDatabaseType(string connectionString)
        {
            string provider = GetConnectionStringValue(connectionString, "Provider");
            if (provider != null && provider.StartsWith("Microsoft.ACE.OLEDB", StringComparison.OrdinalIgnoreCase))
            {
                return DatabaseType.Access2007;
            }
            return DatabaseType.Access;
        }

        /// <summary>
        /// One keyword's value, or null when the connection string lacks it.
        /// </summary>
        private static string GetConnectionStringValue(string connectionString, string keyword)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                return null;
            }
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            object value;
            return builder.TryGetValue(keyword, out value) ? Convert.ToString(value) : null;
        }

        /// <summary>
        /// The long form of a character or binary type, for a column flagged ISLONG.
        /// </summary>
        private static OleDbType AsLongType(OleDbType oleDbType)
        {
            switch (oleDbType)
            {
                case OleDbType.WChar:
                case OleDbType.VarWChar:
                case OleDbType.BSTR:
                    return OleDbType.LongVarWChar;
                case OleDbType.Char:
                case OleDbType.VarChar:
                    return OleDbType.LongVarChar;
                case OleDbType.Binary:
                case OleDbType.VarBinary:
                    return OleDbType.LongVarBinary;
                default:
                    return oleDbType;
            }
        }

        /// <summary>
        /// Distinct index names of the table, in rowset order; only the clustered ones when
        /// clusteredOnly.
        /// </summary>
        private string[] IndexNames(string tableName, bool clusteredOnly)
        {
            // Restrictions: TABLE_CATALOG, TABLE_SCHEMA, INDEX_NAME, TYPE, TABLE_NAME.
            DataTable indexes = GetSchema(OleDbSchemaGuid.Indexes, new object[] { null, null, null, null, tableName });
            List<string> names = new List<string>();
            foreach (DataRow row in indexes.Rows)
            {
                if (clusteredOnly && (row["CLUSTERED"] == DBNull.Value || !Convert.ToBoolean(row["CLUSTERED"])))
                {
                    continue;
                }
                string indexName = Convert.ToString(row["INDEX_NAME"]);
                if (indexName.Length > 0 && !names.Contains(indexName))
                {
                    names.Add(indexName);
                }
            }
            return names.ToArray();
        }

        /// <summary>
        /// "[name] type" with NOT NULL when required; Jet takes no explicit NULL.
        /// </summary>
        protected override string BuildColumnDefinition(string columnName, DatabaseSuperDataType dataType, bool nullable, int maxLength, int precision)
        {
            return QuoteName(columnName) + " " + BuildColumnType(dataType, maxLength, precision) + (nullable ? "" : " NOT NULL");
        }

        /// <summary>
        /// The converter's type text. Jet text types get a length of 1 to 255 (maxLength, else the
        /// default, else 255), and past 255 become MEMO, since a bare TEXT is a Memo under
        /// OLE DB. Binary types past 510 bytes become LONGBINARY. DECIMAL and NUMERIC take
        /// precision when it is 1 to 28.
        /// </summary>
        private string BuildColumnType(DatabaseSuperDataType dataType, int maxLength, int precision)
        {
            IDatabaseTypeConverterManager converter = DatabaseTypeConverter;
            string typeText = converter.GetTypeAsString(dataType);
            if (string.IsNullOrEmpty(typeText))
            {
                throw new Exception("Access has no column type for " + dataType);
            }
            typeText = typeText.Trim();
            if (typeText.IndexOf('(') >= 0)
            {
                return typeText;
            }

            int length = maxLength > 0 ? maxLength : converter.GetDefaultLength(dataType);
            switch (typeText.ToUpperInvariant())
            {
                case "TEXT":
                case "CHAR":
                case "VARCHAR":
                case "CHARACTER":
                case "NCHAR":
                case "NVARCHAR":
                case "STRING":
                case "ALPHANUMERIC":
                    if (length > 255)
                    {
                        return "MEMO";
                    }
                    return typeText + "(" + (length > 0 ? length : 255) + ")";
                case "BINARY":
                case "VARBINARY":
                    if (length > 510)
                    {
                        return "LONGBINARY";
                    }
                    return length > 0 ? typeText + "(" + length + ")" : typeText;
                case "DECIMAL":
                case "NUMERIC":
                    return precision >= 1 && precision <= 28 ? typeText + "(" + precision + ")" : typeText;
                default:
                    return typeText;
            }
        }

        /// <summary>
        /// One OLE DB schema rowset, never null.
        /// </summary>
        private DataTable GetSchema(Guid schema, object[] restrictions)
        {
            bool opened = OpenIfClosed();
            try
            {
                DataTable dataTable = ((OleDbConnection)Connection).GetOleDbSchemaTable(schema, restrictions);
                return dataTable ?? new DataTable();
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
    }
}
