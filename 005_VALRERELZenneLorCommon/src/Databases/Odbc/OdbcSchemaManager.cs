using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.IO;
using System.Reflection;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.Text;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;
using VALREREL.ZenneLor.Common.Core.Utils.Arrays;

namespace VALREREL.ZenneLor.Common.Databases.Odbc
{
    /// <summary>
    /// Routes schema work for ODBC connections to a database-specific manager, chosen from the ODBC
    /// driver name the connection reports.
    /// </summary>
    public class OdbcSchemaManager : AbstractSchemaManager
    {

        /// <summary>
        /// This constructor sets no connection string and does not detect the database type, so
        /// DatabaseType stays unset until something assigns it.
        /// </summary>
        public OdbcSchemaManager()
        {
            DataProviderType = DataProviderType.Odbc;
            QueryManager = new QueryManager();
        }
        public OdbcSchemaManager(string connectionString)
        {
            DataProviderType = DataProviderType.Odbc;
            // ConnectionString is assigned before the next line uses Connection.
            ConnectionString = connectionString;
            // GetDatabaseType opens and closes the connection, so this constructor contacts the
            // database and throws for any driver it does not recognise.
            DatabaseType = GetDatabaseType((OdbcConnection)Connection);
            QueryManager = new QueryManager(DataProviderType, DatabaseType, ConnectionString);
        }
        public OdbcSchemaManager(string pathToDatabaseDLLs, string connectionString)
        {
            DataProviderType = DataProviderType.Odbc;
            ConnectionString = connectionString;
            DatabaseType = GetDatabaseType((OdbcConnection)Connection);
            QueryManager = new QueryManager(DataProviderType, DatabaseType, ConnectionString);
            // PathToDatabaseDLLs is only set by this constructor; the Access branches combine it
            // with the DLL file name, so Access dispatch needs an instance built this way.
            PathToDatabaseDLLs = pathToDatabaseDLLs;
        }

        public override void CreateDatabase()
        {

            ISchemaManager sm = null;
            // The type is detected again from the live driver on each call, which opens and closes
            // the connection once more.
            DatabaseType databaseType = GetDatabaseType((OdbcConnection)Connection);

            switch (databaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.Access2007:

                    // The Access manager is loaded by reflection; the instance is built through a
                    // public constructor taking (DataProviderType, string), and the type name is
                    // matched ignoring case.
                    Assembly assyAccess = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));
                    sm = (ISchemaManager)assyAccess.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessSchemaManager", true, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { DataProviderType.Odbc, Connection.ConnectionString }, null, null);
                    break;

                case DatabaseType.Text:
                    sm = new TextSchemaManager(DataProviderType.Odbc, Connection.ConnectionString);
                    break;
                case DatabaseType.MySql:
                    // The MySQL manager is created through its parameterless constructor, so it
                    // gets no connection string from here.
                    Assembly assyMySql = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                    sm = (ISchemaManager)assyMySql.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlSchemaManager");
                    // The delegate is switched to the MySql provider type rather than keeping
                    // Odbc.
                    sm.DataProviderType = DataProviderType.MySql;
                    break;
                case DatabaseType.SqlServer:


                    sm = new SqlServerSchemaManager(Connection.ConnectionString);
                    sm.DataProviderType = DataProviderType.SqlServer;
                    break;


                // Excel and Dbf are recognised by GetDatabaseType but have no case here, so they
                // reach this throw.
                default:
                    throw new Exception("Unexpected or unimplemented databaseType: " + databaseType);

            }

            // sm is non-null here because every unmatched type throws above.
            sm.CreateDatabase();

        }

        public override TableDefinition GetTableDefinition(string table)
        {
            TableDefinition tableDef = null;
            try
            {
                TableColumn[] tableColumns = GetColumns(table);
                if (tableColumns != null)
                {
                    if (tableDef == null)
                    {
                        // Built only when GetColumns returned an array; an empty array still gives
                        // a definition with zero columns.
                        tableDef = new TableDefinition(DataProviderType, table);
                    }
                    tableDef.TableColumns = tableColumns;
                }
            }
            catch (Exception e)
            {
                string msg = "Error getting table definition: " + e.Message;
                throw new Exception(msg, e);
            }

            // Null only when GetColumns returns null.
            return tableDef;
        }

        public override TableColumn[] GetColumns(string table)
        {
            return GetColumns(table, true);
        }

        public override TableColumn[] GetColumns(string table, bool shouldOpenAndClose)
        {


            TableColumn[] ret = null;

            try
            {
                if (shouldOpenAndClose)
                {
                    Connection.Open();
                }
                // Restrictions are catalog, schema, table; null means no filter on that level.
                string[] restrictions = { null, null, table };

                // For Access HACK Not sure how to restrict this, leaving the 2nd restriction out return the whole dB set
                if (Connection.State != ConnectionState.Open)
                {
                    // Opens the connection even when shouldOpenAndClose is false, if the caller
                    // handed it over closed.
                    Connection.Open();
                }

                
                // Returns one row per column of the matching table, in the driver's
                // column-metadata layout.
                DataTable dt = ((OdbcConnection)(Connection)).GetSchema("Columns", restrictions);

                // Once the rows are read the connection is closed whatever shouldOpenAndClose
                // says, so a caller passing false gets it back closed.
                Connection.Close();
                // Sized to the row count, so a table with no matching rows yields an empty array,
                // not null.
                ret = new TableColumn[dt.Rows.Count];
                int i = 0;
                foreach (DataRow row in dt.Rows)
                {
                    string columnName = row["COLUMN_NAME"].ToString();
                        System.Data.Odbc.OdbcType oDbType = OdbcType.Text;
                        // Tables whose name ends in "csv" (case-sensitive) take their type from
                        // the type-name text in column 5; anything without "int" or "float" stays
                        // Text.
                        if (table.EndsWith("csv", StringComparison.Ordinal))
                        {
                            if (row[5].ToString().ToLower().Contains("int"))
                            {
                                oDbType = OdbcType.Int;
                            }
                            // Checked after "int", so a type name containing both maps to Double.
                            if (row[5].ToString().ToLower().Contains("float"))
                            {
                                oDbType = OdbcType.Double;
                            }
                        }
                        else {
                        // Column 13 is unboxed as short, so the driver must return that column as
                        // a short or this cast throws.
                        oDbType = ((OdbcType)((short)row[13]));


                        // HACK which is the culprit...what works, and what doesnt
                        for (short t = 1; t < 25; t++)
                        {
                            // Tries OdbcType codes 1 to 24; if one's enum name equals the type
                            // name in column 5, it replaces the code from column 13, and a later
                            // match wins over an earlier one.
                            if (((OdbcType)t).ToString() == row[5].ToString())
                            {
                                oDbType = (OdbcType)t;
                            }
                        }
                        }

                    // The converter manager is fetched on every row; it maps the ODBC type to the
                    // provider-independent super type.
                    IDataProviderTypeConverterManager dptcm = DataProviderTypeConverterManagerFactory.GetDataProviderTypeConverterManager(DataProviderType);
                    DatabaseSuperDataType dataType = dptcm.ToSuperType(oDbType);
                    TableColumn tableColumn = new TableColumn(columnName, dataType);

                    ret[i++] = tableColumn;
                }
            }
            catch (Exception e)
            {
                // The connection is closed here and again in finally; the state check makes the
                // second close a no-op.
                if (shouldOpenAndClose)
                {
                    if ((Connection != null) && (Connection.State != ConnectionState.Closed))
                    {
                        Connection.Close();
                    }
                }
                // The original exception is kept as the inner exception.
                string msg = "Error getting columns: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    if ((Connection != null) && (Connection.State != ConnectionState.Closed))
                    {
                        Connection.Close();
                    }
                }
            }


            return ret;
        }


        public DataTable GetSchemaTable(string table)
        {
            DataTable ret = null;

            try
            {

                // Restrictions are catalog, schema, table; only the table name is filtered.
                string[] restrictions = { null, null, table };

                
                // For Access HACK Not sure how to restrict this, leaving the 2nd restriction out return the whole dB set

                if (Connection.State != ConnectionState.Open)
                {
                    Connection.Open();
                }

                // The connection is closed after reading even if it was already open on entry; on
                // an exception it is left as it was.
                ret = ((OdbcConnection)(Connection)).GetSchema("Columns", restrictions);
                Connection.Close();
            }
            catch (Exception e)
            {
                string msg = "Error GetSchemaTable: " + e.Message;
                throw new Exception(msg, e);
            }

            return ret;
        }
        public DatabaseType GetDatabaseType(OdbcConnection Connection)
        {
            // The Connection parameter hides the property of the same name; the driver name is
            // read while the connection is open, then the connection is closed.
            Connection.Open();
            DatabaseType ret;
            string driverName = Connection.Driver;
            Connection.Close();

            // Comparisons ignore case and the first match wins, so the order of these checks
            // matters if two constants share a name.
            if (String.Compare(driverName, Drivers.Access, true) == 0)
            {
                ret = DatabaseType.Access;
            }

            else if (String.Compare(driverName, Drivers.SQL_Server, true) == 0 || String.Compare(driverName, Drivers.SQL_Server1, true) == 0)
            {
                ret = DatabaseType.SqlServer;
            }
            else if (String.Compare(driverName, Drivers.MySQL, true) == 0 || String.Compare(driverName, Drivers.MySQL2, true) == 0)
            {
                ret = DatabaseType.MySql;
            }
            else if (String.Compare(driverName, Drivers.Excel, true) == 0)
            {
                ret = DatabaseType.Excel;
            }
            else if (String.Compare(driverName, Drivers.Text, true) == 0)
            {
                ret = DatabaseType.Text;
            }
            else if (String.Compare(driverName, "odbcjt32.dll", true) == 0)
            {
                // Matched on this driver file name directly rather than on a Drivers constant.
                ret = DatabaseType.Dbf;
            }
            else
            {
                // Any driver not listed makes the constructors and dispatch methods throw.
                throw new Exception("Unexpected or unimplemented driver: " + driverName);
            }


            return ret;
        }


        public override string BuildCreateTableStatement(TableDefinition tableDefinition)
        {
            string ret = "";

            // Detecting the type opens and closes the connection.
            DatabaseType databaseType = GetDatabaseType((OdbcConnection)Connection);

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.Access2007:

                    Assembly assyAccess = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));
                    ISchemaManager smAccess = (ISchemaManager)assyAccess.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessSchemaManager", true, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { DataProviderType.Odbc, Connection.ConnectionString }, null, null);
                    // The statement text comes entirely from the database-specific manager; this
                    // class adds nothing to it.
                    ret = smAccess.BuildCreateTableStatement(tableDefinition);
                    break;


                case DatabaseType.MySql:
                    Assembly assyMySql = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                    ISchemaManager smMySql = (ISchemaManager)assyMySql.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlSchemaManager");
                    ret = smMySql.BuildCreateTableStatement(tableDefinition);
                    break;
                case DatabaseType.SqlServer:

                    SqlServerSchemaManager smSqlServer = new SqlServerSchemaManager(Connection.ConnectionString);
                    ret = smSqlServer.BuildCreateTableStatement(tableDefinition);
                    break;


                default:
                    throw new Exception("Unexpected or unimplemented databaseType: " + databaseType);

            }



            return ret;
        }

        /// <summary>
        /// Detects the type, builds the matching manager, then hands the whole batch to it.
        /// </summary>
        public override void AddColumnsToTable(string tableName, string[] columnNames, DatabaseSuperDataType[] dataTypes)
        {
            ISchemaManager sm = null;
            DatabaseType databaseType = GetDatabaseType((OdbcConnection)Connection);

            switch (databaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.Access2007:

                    Assembly assyAccess = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));
                    sm = (ISchemaManager)assyAccess.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessSchemaManager", true, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { DataProviderType.Odbc, Connection.ConnectionString }, null, null);
                    break;

                case DatabaseType.Text:
                    sm = new TextSchemaManager(DataProviderType.Odbc, Connection.ConnectionString);
                    break;
                case DatabaseType.MySql:
                    Assembly assyMySql = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                    sm = (ISchemaManager)assyMySql.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlSchemaManager");
                    sm.DataProviderType = DataProviderType.MySql;
                    break;
                case DatabaseType.SqlServer:


                    sm = new SqlServerSchemaManager(Connection.ConnectionString);
                    sm.DataProviderType = DataProviderType.SqlServer;
                    break;


                default:
                    throw new Exception("Unexpected or unimplemented databaseType: " + databaseType);

            }


            sm.AddColumnsToTable(tableName, columnNames, dataTypes);

        }

        public override void AddColumnToTable(string tableName, string columnName, DatabaseSuperDataType dataType)
        {
            // Defaults come from the converter for the DatabaseType found at construction; the
            // column is added as nullable.
            IDatabaseTypeConverterManager dtcm = DatabaseTypeConverterManagerFactory.GetDatabaseTypeConverterManager(DatabaseType);
            int maxLength = dtcm.GetDefaultLength(dataType);
            int precision = dtcm.GetDefaultPrecision(dataType);
            AddColumnToTable(tableName, columnName, dataType, true, maxLength, precision);
        }

        public override void AddColumnToTable(string tableName, string columnName, DatabaseSuperDataType dataType, bool nullable, int maxLength, int precision)
        {
            try
            {

                ISchemaManager sm = null;
                // Any failure here, including an unrecognised type, is wrapped as an error adding
                // a column.
                DatabaseType databaseType = GetDatabaseType((OdbcConnection)Connection);

                switch (databaseType)
                {
                    case DatabaseType.Access:
                    case DatabaseType.Access2007:

                        Assembly assyAccess = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));
                        sm = (ISchemaManager)assyAccess.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessSchemaManager", true, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { DataProviderType.Odbc, Connection.ConnectionString }, null, null);
                        break;

                    case DatabaseType.Text:
                        sm = new TextSchemaManager(DataProviderType.Odbc, Connection.ConnectionString);
                        break;
                    case DatabaseType.MySql:
                        Assembly assyMySql = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                        sm = (ISchemaManager)assyMySql.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlSchemaManager");
                        sm.DataProviderType = DataProviderType.MySql;
                        break;
                    case DatabaseType.SqlServer:


                        sm = new SqlServerSchemaManager(Connection.ConnectionString);
                        sm.DataProviderType = DataProviderType.SqlServer;
                        break;


                    default:
                        throw new Exception("Unexpected or unimplemented databaseType: " + databaseType);

                }

                sm.AddColumnToTable(tableName, columnName, dataType, nullable, maxLength, precision);

            }
            catch (Exception ex)
            {
                string msg = "Error adding column to table: " + ex.Message;
                throw new Exception(msg, ex);
            }

        }

        /// <summary>
        /// Both overloads return null, so callers must handle a null list of databases.
        /// </summary>
        public override string[] GetDatabases()
        {
            return null;
        }

        public override string[] GetDatabases(bool shouldOpenAndClose)
        {
            return null;
        }

        public override string[] GetTables()
        {
            return GetTables(true);
        }


        public override string[] GetTables(bool shouldOpenAndClose)
        {


            string[] ret = null;
            try
            {
                DataTable dt = GetTablesAsDataTable(shouldOpenAndClose);
                if (dt != null)
                {
                    // 0 is the database name
                    // 1 is the dbo
                    // 2 is the name of the table
                    for (int row = 0; row < dt.Rows.Count; row++)
                    {
                        // Column 2 of the Tables schema is the table name.
                        string tableName = Convert.ToString(dt.Rows[row][2]);
                        // Rows with an empty table name are skipped.
                        if (tableName != string.Empty)
                        {
                            // ret starts null and grows one element per table, so no tables gives
                            // null rather than an empty array.
                            ret = ArrayUtils.Add(ret, Convert.ToString(dt.Rows[row][2]));
                        }
                    }
                }


            }
            catch (Exception e)
            {
                string msg = "Error getting tables: " + e.Message;
                throw new Exception(msg, e);
            }
            return ret;
        }




        public override DataTable GetTablesAsDataTable()
        {
            return GetTablesAsDataTable(true);
        }

        public override DataTable GetTablesAsDataTable(bool shouldOpenAndClose)
        {
            DataTable ret = null;
            try
            {
                if (shouldOpenAndClose)
                {
                    Connection.Open();
                }
                // All three restrictions are null, so every table the driver reports is returned.
                string[] restrictions = { null, null, null };

                // With shouldOpenAndClose false the caller must supply an open connection.
                ret = ((OdbcConnection)(Connection)).GetSchema("Tables", restrictions);
            }
            catch (Exception e)
            {
                if (shouldOpenAndClose)
                {
                    if ((Connection != null) && (Connection.State != ConnectionState.Closed))
                    {
                        Connection.Close();
                    }
                }
                string msg = "Error getting tables: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    if ((Connection != null) && (Connection.State != ConnectionState.Closed))
                    {
                        Connection.Close();
                    }
                }
            }



            return ret;
        }

        /// <summary>
        /// Dispatch here is keyed on the driver name directly, with no Text, Excel or Dbf branch,
        /// so those drivers throw.
        /// </summary>
        public override void RemoveTableFromDatabase(string tableName)
        {

            // The driver name is read without opening the connection here.
            string driverName = ((OdbcConnection)(Connection)).Driver;

            if (String.Compare(driverName, Drivers.Access, true) == 0)
            {
                Assembly assyAccess = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));
                ISchemaManager smAccess = (ISchemaManager)assyAccess.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessSchemaManager", true, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { DataProviderType.Odbc, Connection.ConnectionString }, null, null);
                smAccess.RemoveTableFromDatabase(tableName);
            }

            else if (String.Compare(driverName, Drivers.SQL_Server, true) == 0 || String.Compare(driverName, Drivers.SQL_Server1, true) == 0)
            {
                SqlServerSchemaManager smSqlServer = new SqlServerSchemaManager(Connection.ConnectionString);
                smSqlServer.RemoveTableFromDatabase(tableName);
            }
            else if (String.Compare(driverName, Drivers.MySQL, true) == 0 || String.Compare(driverName, Drivers.MySQL2, true) == 0)
            {
                Assembly assyMySql = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                ISchemaManager smMySql = (ISchemaManager)assyMySql.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlSchemaManager");
                smMySql.RemoveTableFromDatabase(tableName);

            }
            else
            {
                throw new Exception("Unexpected or unimplemented driver: " + driverName);
            }
        }

        public override void RemoveIndexFromTable(string tableName, string indexName)
        {
            string driverName = ((OdbcConnection)(Connection)).Driver;

            if (String.Compare(driverName, Drivers.Access, true) == 0)
            {
                Assembly assyAccess = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));
                ISchemaManager smAccess = (ISchemaManager)assyAccess.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessSchemaManager", true, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { DataProviderType.Odbc, Connection.ConnectionString }, null, null);
                smAccess.RemoveIndexFromTable(tableName, indexName);
            }

            else if (String.Compare(driverName, Drivers.SQL_Server, true) == 0 || String.Compare(driverName, Drivers.SQL_Server1, true) == 0)
            {
                SqlServerSchemaManager smSqlServer = new SqlServerSchemaManager(Connection.ConnectionString);
                smSqlServer.RemoveIndexFromTable(tableName, indexName);
            }
            else if (String.Compare(driverName, Drivers.MySQL, true) == 0 || String.Compare(driverName, Drivers.MySQL2, true) == 0)
            {
                Assembly assyMySql = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                ISchemaManager smMySql = (ISchemaManager)assyMySql.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlSchemaManager");
                smMySql.RemoveIndexFromTable(tableName, indexName);

            }
            else
            {
                throw new Exception("Unexpected or unimplemented driver: " + driverName);
            }

        }

        public override void RemoveSpatialIndexFromTable(string tableName, string indexName)
        {
            string driverName = ((OdbcConnection)(Connection)).Driver;

            if (String.Compare(driverName, Drivers.Access, true) == 0)
            {
                Assembly assyAccess = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));
                ISchemaManager smAccess = (ISchemaManager)assyAccess.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessSchemaManager", true, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { DataProviderType.Odbc, Connection.ConnectionString }, null, null);
                smAccess.RemoveSpatialIndexFromTable(tableName, indexName);
            }

            else if (String.Compare(driverName, Drivers.SQL_Server, true) == 0 || String.Compare(driverName, Drivers.SQL_Server1, true) == 0)
            {
                SqlServerSchemaManager smSqlServer = new SqlServerSchemaManager(Connection.ConnectionString);
                smSqlServer.RemoveSpatialIndexFromTable(tableName, indexName);
            }
            else if (String.Compare(driverName, Drivers.MySQL, true) == 0 || String.Compare(driverName, Drivers.MySQL2, true) == 0)
            {
                Assembly assyMySql = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                // Unlike the other MySQL branches, this one passes the connection string as a
                // constructor argument.
                ISchemaManager smMySql = (ISchemaManager)assyMySql.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlSchemaManager", true, BindingFlags.CreateInstance, null, new object[] { Connection.ConnectionString }, null, null);
                smMySql.RemoveSpatialIndexFromTable(tableName, indexName);

            }
            else
            {
                throw new Exception("Unexpected or unimplemented driver: " + driverName);
            }




        }
        public override void RemoveConstraintFromTable(string tableName, string constraintName)
        {
            string driverName = ((OdbcConnection)(Connection)).Driver;

            if (String.Compare(driverName, Drivers.Access, true) == 0)
            {
                Assembly assyAccess = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));
                ISchemaManager smAccess = (ISchemaManager)assyAccess.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessSchemaManager", true, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { DataProviderType.Odbc, Connection.ConnectionString }, null, null);
                smAccess.RemoveConstraintFromTable(tableName, constraintName);
            }

            else if (String.Compare(driverName, Drivers.SQL_Server, true) == 0 || String.Compare(driverName, Drivers.SQL_Server1, true) == 0)
            {
                SqlServerSchemaManager smSqlServer = new SqlServerSchemaManager(Connection.ConnectionString);
                smSqlServer.RemoveConstraintFromTable(tableName, constraintName);
            }
            else if (String.Compare(driverName, Drivers.MySQL, true) == 0 || String.Compare(driverName, Drivers.MySQL2, true) == 0)
            {
                Assembly assyMySql = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                ISchemaManager smMySql = (ISchemaManager)assyMySql.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlSchemaManager");
                smMySql.RemoveConstraintFromTable(tableName, constraintName);

            }
            else
            {
                throw new Exception("Unexpected or unimplemented driver: " + driverName);
            }

        }
    }
}
