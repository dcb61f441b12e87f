/*
 * Gives one static entry point for schema work across several database providers: listing
 * databases, tables, columns and indexes, testing whether objects exist, and creating or removing
 * tables, indexes, views, columns and stored procedures. GetSchemaManager picks an ISchemaManager
 * for a DataProviderType. The SqlServer, OleDb and Odbc managers are built directly, and the
 * Teradata and MySql managers are loaded by reflection from assemblies in a folder. Most other
 * methods build a fresh manager per call, forward to the ISchemaManager member of the same name,
 * and wrap any failure in a new Exception that keeps the original as InnerException. Cleanup then
 * closes the connection and, for schema changes and ColumnExists, also disposes the query manager
 * and the manager. GetColumns has a second path that reads column names and types from a text
 * file.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.IO;

using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.OleDb;
using VALREREL.ZenneLor.Common.Databases.Odbc;

using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;

namespace VALREREL.ZenneLor.Common.Databases.SchemaManagers
{
    /// <summary>
    /// Sealed, with only a private constructor and static members, so it is never instantiated or
    /// subclassed. It has no fields, so calls share no state; each call builds and discards its own
    /// schema manager.
    /// </summary>
    public sealed class SchemaManagerFactory
    {

        #region Constructors

        /// <summary>
        /// Private and empty, so the static methods below are the only way in.
        /// </summary>
        private SchemaManagerFactory()
        {
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Uses the application's base directory as the assembly folder, so the reflection-loaded
        /// assemblies are expected beside the running program. Every helper in this class goes
        /// through this overload, so none of them can point at another folder; only callers of the
        /// three-argument overload can.
        /// </summary>
        public static ISchemaManager GetSchemaManager(DataProviderType providerType, string connectionString)
        {
            // AppDomain.CurrentDomain.BaseDirectory is never empty for a running application, so
            // this overload always passes the path check below, whatever the provider.
            return GetSchemaManager(AppDomain.CurrentDomain.BaseDirectory, providerType, connectionString);
        }


        /// <summary>
        /// Returns a new schema manager for the provider, or null for any DataProviderType value
        /// the switch does not list. The helpers below use the result without a null check. Such a
        /// value therefore shows up as a NullReferenceException, which is wrapped by the helpers
        /// that have a catch. A value other than SqlServer with an empty path throws at the check
        /// below before the switch is reached, so it never gets to the null return.
        /// </summary>
        public static ISchemaManager GetSchemaManager(string pathToDatabaseDLLs, DataProviderType providerType, string connectionString)
        {


            ISchemaManager sm = null;
            // The path is checked before the switch, so every provider except SQL Server needs a
            // non-empty pathToDatabaseDLLs. A null or empty value throws here for those providers.
            if (providerType != DataProviderType.SqlServer && string.IsNullOrEmpty(pathToDatabaseDLLs))
            {
                // A plain Exception rather than ArgumentNullException, so callers cannot single
                // out this case by exception type, only by message.
                throw new Exception("Path to database DLLs cannot be null");
            }
    


            switch (providerType)
            {
                case DataProviderType.SqlServer:
                    // The SqlServer manager is constructed directly from the connection string and
                    // never sees pathToDatabaseDLLs. That is why the check above exempts this
                    // provider.
                    sm = new SqlServerSchemaManager(connectionString);
                    break;
                case DataProviderType.Teradata:
                    // Path.Combine adds a separator only when the folder lacks one, so C:\app and
                    // C:\app\ both yield C:\app\ followed by the file name. LoadFile needs an
                    // absolute path. It throws if the path is relative, the file is missing, or
                    // the file is not a valid assembly. Those exceptions reach the caller of
                    // GetSchemaManager unwrapped.
                    Assembly TeradataAssembly = Assembly.LoadFile(System.IO.Path.Combine(pathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.TeraData.dll"));
                    // CreateInstance matches the name case-sensitively and returns null, rather
                    // than throwing, when the assembly has no such type; the cast then passes that
                    // null through.
                    sm = (ISchemaManager)TeradataAssembly.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.TeraData.TeradataSchemaManager", false, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { connectionString }, null, null);
                    break;
                case DataProviderType.OleDb:
                    // The OleDb and Odbc managers are compiled into this library but still receive
                    // the folder as their first constructor argument, so they are subject to the
                    // non-empty path check too.
                    sm = new OleDbSchemaManager(pathToDatabaseDLLs, connectionString);
                    break;
                case DataProviderType.Odbc:
                    sm = new OdbcSchemaManager(pathToDatabaseDLLs, connectionString);
                    break;
                case DataProviderType.MySql:
                    Assembly MySqlAssembly = Assembly.LoadFile(System.IO.Path.Combine(pathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                    // Same reflection pattern as the Teradata case, with the MySql assembly and
                    // type name. The public constructor taking one string receives the connection
                    // string.
                    sm = (ISchemaManager)MySqlAssembly.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlSchemaManager", false, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { connectionString }, null, null);
                    break;
                default:
                    // Returns at once for unlisted provider values. Nothing is loaded or
                    // constructed, and no exception is raised here.
                    return null;
            }

            return sm;
        }



        /// <summary>
        /// No try/catch: exceptions from creating the manager or from building the statement
        /// propagate unwrapped, unlike in most methods below. The result is whatever string the
        /// manager's BuildCreateTableStatement returns for the definition.
        /// </summary>
        public static string BuildCreateTableStatement(DataProviderType providerType, string connectionString, TableDefinition tableDefinition)
        {
            ISchemaManager sm = GetSchemaManager(providerType, connectionString);
            // The manager is used once and not kept; nothing here opens or closes a connection.
            return sm.BuildCreateTableStatement(tableDefinition);
        }

        /// <summary>
        /// Also unwrapped and with no cleanup step here. Any opening or closing of a connection is
        /// left to the manager's CreateDatabase.
        /// </summary>
        public static void CreateDatabase(DataProviderType providerType, string connectionString)
        {
            ISchemaManager sm = GetSchemaManager(providerType, connectionString);
            sm.CreateDatabase();
        }

        /// <summary>
        /// Opens the manager's connection itself before reading the definition, and closes it in
        /// catch and finally. The manager's GetTableDefinition receives no open/close flag, so it
        /// runs on the connection opened here.
        /// </summary>
        public static TableDefinition GetTableDefinition(DataProviderType providerType, string connectionString, string tableName)
        {
            TableDefinition tableDefinition = null;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);

                // Must come before GetTableDefinition. If Open throws, sm is already set, so the
                // catch still checks and closes the connection.
                sm.Connection.Open();
                tableDefinition = sm.GetTableDefinition(tableName);
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    // Closing here and again in finally does no harm, because finally checks State
                    // first. After this close the state is Closed, so the second block skips it.
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
                // The original exception is kept as InnerException. Code that needs a
                // provider-specific exception type has to read it from there, since the thrown
                // type is always plain Exception.
                throw new Exception("An exception occurred in GetColumns: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    // Also runs on success, so the connection opened above is closed before the
                    // definition is returned.
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
            }


            return tableDefinition;
        }

        /// <summary>
        /// Defaults shouldOpenAndClose to true, so the manager opens and closes its own connection.
        /// GetDatabases, GetTables and GetTableIndexes default the same flag to false instead.
        /// </summary>
        public static TableColumn[] GetColumns(DataProviderType providerType, string connectionString, string tableName)
        {
            return GetColumns(providerType, connectionString, tableName, true);
        }


       /// <summary>
       /// Same default of true, with the columns looked up in the named database.
       /// </summary>
       public static TableColumn[] GetColumns(string databaseName, DataProviderType providerType, string connectionString, string tableName)
        {
            return GetColumns(databaseName,  providerType,  connectionString,  tableName, true);
        }

       
        /// <summary>
        /// shouldOpenAndClose is passed only to the manager, and the text-file path ignores it. The
        /// factory never opens a connection here, but still closes one in catch and finally if the
        /// manager leaves it open.
        /// </summary>
        public static TableColumn[] GetColumns(DataProviderType providerType, string connectionString, string tableName, bool shouldOpenAndClose)
        {
            TableColumn[] columns = null;

            ISchemaManager sm = null;
            try
            {

                // IntPtr.Size is 4 only in a 32-bit process and 8 in a 64-bit one. The schema
                // manager reads the columns, except for a text-driver (DBQ=) connection in a 64-bit
                // process, where the 32-bit text driver can't be loaded: then the columns come from
                // a text file whose first line holds the names and whose second line is a sample
                // row used to guess each type.
                if (IntPtr.Size == 4 || connectionString.IndexOf("DBQ=") < 0)
                {
                    // The manager is created only inside this branch. On the file path sm stays
                    // null, so the cleanup in catch and finally does nothing.
                    sm = GetSchemaManager(providerType, connectionString);
                    columns = sm.GetColumns(tableName, shouldOpenAndClose);
                }
                else
                {
                    // Everything after the first DBQ= up to the end of the string is taken as a
                    // folder, and tableName is appended without adding a separator. For example,
                    // Driver=x;DBQ=C:\data\ with people.csv opens C:\data\people.csv. So DBQ has
                    // to be the last key, its value has to end in a separator, and tableName has
                    // to be the full file name with extension.
                    StreamReader sr = File.OpenText(connectionString.Substring(4 + connectionString.IndexOf("DBQ=")) + tableName);
                    // The header is split on bare commas with no quote handling. A quoted name
                    // containing a comma therefore becomes two columns.
                    string line1 = sr.ReadLine();
                    string[] sTableNames = line1.Split(',');

                    // The second line is the sample row. If the file has only one line, ReadLine
                    // returns null and Split throws a NullReferenceException, which the catch
                    // wraps.
                    string line2 = sr.ReadLine();
                    string[] sColumns = line2.Split(',');

                    sr.Close();

                    // One slot per header field. A field with an empty name, such as the third in
                    // id,name, , leaves its slot null. GetColumnNames reads Name from every slot,
                    // so such a null fails there.
                    columns = new TableColumn[sTableNames.Length];

                    // Only receive the parsed values, which are never read; just the success flags
                    // of TryParse decide the type.
                    int iOut = 0;
                    double dOut = 0.0;
                    for (int i = 0; i < sTableNames.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(sTableNames[i]))
                        {
                            // Each named column starts as VarChar and is narrowed only if its
                            // sample value parses. The sample row needs at least as many fields as
                            // the header, or sColumns[i] throws IndexOutOfRangeException for the
                            // extra header fields.
                            columns[i] = new TableColumn(sTableNames[i], DatabaseSuperDataType.VarChar);
                            // Int32 is tried before Double because every integer string also
                            // parses as a double. For example, 42 gives Int32, 4.5 gives Double,
                            // and 3000000000 overflows int and so gives Double. Text such as abc,
                            // or an empty field, stays VarChar. Both parses use the current
                            // culture, so decimal-separator handling follows the machine's
                            // settings.
                            if (int.TryParse(sColumns[i], out iOut))
                            {
                                columns[i].DatabaseSuperDataType = DatabaseSuperDataType.Int32;
                            }
                            else if (double.TryParse(sColumns[i], out dOut))
                            {
                                columns[i].DatabaseSuperDataType = DatabaseSuperDataType.Double;
                            }
                        }
                    }
                }

                
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
                // The message names GetColumns on both paths, so a missing text file and a
                // database error differ only in their InnerException.
                throw new Exception("An exception occurred in GetColumns: " + e.Message, e);
            }
            finally
            {
                // On success this closes a connection the manager left open. After a catch it
                // finds the state already Closed and skips.
                if (sm != null)
                {
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
            }

            return columns;
        }

        /// <summary>
        /// Mirrors the previous overload, except that the manager is asked for the columns of
        /// tableName inside databaseName. The text-file path ignores databaseName and reads the
        /// same file the other overload would. Any change to the DBQ handling has to be made in
        /// both overloads, because they duplicate it line for line.
        /// </summary>
        public static TableColumn[] GetColumns(string databaseName, DataProviderType providerType, string connectionString, string tableName, bool shouldOpenAndClose)
        {
            TableColumn[] columns = null;

            ISchemaManager sm = null;
            try
            {

                // Same test as above: a 32-bit process, or a connection string without DBQ=, goes
                // to the manager.
                if (IntPtr.Size == 4 || connectionString.IndexOf("DBQ=") < 0)
                {
                    sm = GetSchemaManager(providerType, connectionString);
                    columns = sm.GetColumns(databaseName, tableName, shouldOpenAndClose);
                }
                else
                {
                    // The path is built as in the overload above: the text after DBQ= followed by
                    // tableName.
                    StreamReader sr = File.OpenText(connectionString.Substring(4 + connectionString.IndexOf("DBQ=")) + tableName);
                    string line1 = sr.ReadLine();
                    string[] sTableNames = line1.Split(',');

                    string line2 = sr.ReadLine();
                    string[] sColumns = line2.Split(',');

                    sr.Close();

                    columns = new TableColumn[sTableNames.Length];

                    int iOut = 0;
                    double dOut = 0.0;
                    for (int i = 0; i < sTableNames.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(sTableNames[i]))
                        {
                            columns[i] = new TableColumn(sTableNames[i], DatabaseSuperDataType.VarChar);
                            // The same Int32-then-Double order applies as above, so the two
                            // overloads type a given sample row identically.
                            if (int.TryParse(sColumns[i], out iOut))
                            {
                                columns[i].DatabaseSuperDataType = DatabaseSuperDataType.Int32;
                            }
                            else if (double.TryParse(sColumns[i], out dOut))
                            {
                                columns[i].DatabaseSuperDataType = DatabaseSuperDataType.Double;
                            }
                        }
                    }
                }


            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
                throw new Exception("An exception occurred in GetColumns: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
            }

            return columns;
        }

        /// <summary>
        /// Takes the Name of each column from the three-argument GetColumns, which defaults
        /// shouldOpenAndClose to true. A null array from GetColumns gives null here, not an empty
        /// array.
        /// </summary>
        public static string[] GetColumnNames(DataProviderType providerType, string connectionString, string tableName)
        {
            string[] columnNames = null;

            try
            {
                // Errors from GetColumns are wrapped a second time. The message then reads "An
                // exception occurred in GetColumnNames: An exception occurred in GetColumns: "
                // followed by the original text, and the original exception sits two
                // InnerException levels down.
                TableColumn[] columns = SchemaManagerFactory.GetColumns(providerType, connectionString, tableName);
                if (columns != null)
                {
                    columnNames = new string[columns.Length];
                    for (int i = 0; i < columns.Length; i++)
                    {
                        // Keeps the order of the GetColumns result, so index i here names the same
                        // column as index i there.
                        columnNames[i] = columns[i].Name;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An exception occurred in GetColumnNames: " + e.Message, e);
            }

            return columnNames;
        }

        /// <summary>
        /// Database-qualified version of the method above; the same double wrapping and null
        /// handling apply.
        /// </summary>
        public static string[] GetColumnNames(string databaseName, DataProviderType providerType, string connectionString, string tableName)
        {
            string[] columnNames = null;

            try
            {
                // Goes through the four-argument GetColumns, which also defaults
                // shouldOpenAndClose to true.
                TableColumn[] columns = SchemaManagerFactory.GetColumns(databaseName, providerType, connectionString, tableName);
                if (columns != null)
                {
                    columnNames = new string[columns.Length];
                    for (int i = 0; i < columns.Length; i++)
                    {
                        columnNames[i] = columns[i].Name;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("An exception occurred in GetColumnNames: " + e.Message, e);
            }

            return columnNames;
        }

        /// <summary>
        /// Forwards its third argument to the manager's DatabaseExists as the name to check. No
        /// connection is opened here; catch and finally only close one the manager left open.
        /// </summary>
        public static bool DatabaseExists(DataProviderType providerType, string connectionString, string tableName)
        {
            bool bExists = false;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);

                // bExists stays false unless this call returns normally. On failure nothing is
                // returned, because the catch always rethrows.
                bExists = sm.DatabaseExists(tableName);
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
                throw new Exception("An exception occurred in TableExists: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
            }

            return bExists;
        }




        /// <summary>
        /// Opens nothing itself, so whether the lookup needs an open connection is up to the
        /// manager's TableExists. Afterwards the connection is closed if it was left open.
        /// </summary>
        public static bool TableExists(DataProviderType providerType, string connectionString, string tableName)
        {
            bool bExists = false;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);

                bExists = sm.TableExists(tableName);
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
                throw new Exception("An exception occurred in TableExists: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
            }

            return bExists;
        }

        /// <summary>
        /// Same pattern, with the table name and index name passed through unchanged.
        /// </summary>
        public static bool TableIndexExists(DataProviderType providerType, string connectionString, string tableName, string indexName)
        {
            bool bExists = false;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);

                bExists = sm.TableIndexExists(tableName, indexName);
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
                throw new Exception("An exception occurred in TableExists: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
            }

            return bExists;
        }

        /// <summary>
        /// Same pattern; the answer is the manager's TableClusteredIndexExists result for the
        /// table.
        /// </summary>
        public static bool TableClusteredIndexExists(DataProviderType providerType, string connectionString, string tableName)
        {
            bool bExists = false;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);

                bExists = sm.TableClusteredIndexExists(tableName);
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
                throw new Exception("An exception occurred in TableClusteredIndexExists: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm.Connection.State != ConnectionState.Closed)
                    {
                        sm.Connection.Close();
                    }
                }
            }

            return bExists;
        }

        /// <summary>
        /// Defaults shouldOpenAndClose to true, matching GetColumns.
        /// </summary>
        public static bool ColumnExists(DataProviderType providerType, string connectionString, string tableName, string columnName)
        {
            return ColumnExists(providerType, connectionString, tableName, columnName, true);
        }

        /// <summary>
        /// Database-qualified version, also defaulting the flag to true.
        /// </summary>
        public static bool ColumnExists(string databaseName, DataProviderType providerType, string connectionString, string tableName, string columnName)
        {
            return ColumnExists(databaseName, providerType, connectionString, tableName, columnName, true);
        }

        /// <summary>
        /// Unlike the lookups above, cleanup here closes and disposes the manager's QueryManager
        /// and then disposes the manager itself, whether the check succeeds or fails.
        /// </summary>
        public static bool ColumnExists(DataProviderType providerType, string connectionString, string tableName, string columnName, bool shouldOpenAndClose)
        {
            bool bExists = false;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);
                bExists = sm.ColumnExists(tableName, columnName, shouldOpenAndClose);
              
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null) 
	                {
                        // QueryManager may be null, so it is tested before its Connection is read.
                        if (sm.QueryManager != null)
                        {
                            // The query manager is closed through its own Close, while the schema
                            // manager's Connection below is closed directly. Each connection's
                            // state is checked separately.
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            // Cleared after disposal, so any later read of sm.QueryManager sees
                            // null rather than a disposed object.
                            sm.QueryManager = null;
                        }
	                    if (sm.Connection.State != ConnectionState.Closed)
	                    {
	                        sm.Connection.Close();
	                    }
	                 }
                    // Disposed only after both connections have been closed.
                    sm.Dispose();
                    // Setting sm to null makes the null check in finally skip a second round of
                    // closing and disposing once the catch has done it.
                    sm = null;
                }
                throw new Exception("An exception occurred in ColumnExists: " + e.Message, e);
            }
            finally
            {
                // Reached on success, and after the catch only with sm already null, so each call
                // disposes the manager once.
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

            return bExists;
        }

        /// <summary>
        /// Database-qualified ColumnExists, with the same close-and-dispose cleanup as the overload
        /// above.
        /// </summary>
        public static bool ColumnExists(string databaseName, DataProviderType providerType, string connectionString, string tableName, string columnName, bool shouldOpenAndClose)
        {
            bool bExists = false;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);
                bExists = sm.ColumnExists(databaseName, tableName, columnName, shouldOpenAndClose);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in ColumnExists: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

            return bExists;
        }

        /// <summary>
        /// Defaults shouldOpenAndClose to false. The factory then neither opens nor closes the
        /// connection, and the manager's GetDatabases runs on its connection as constructed.
        /// </summary>
        public static string[] GetDatabases(DataProviderType providerType, string connectionString)
        {
            return GetDatabases(providerType, connectionString, false);
        }

        /// <summary>
        /// When the flag is true, the factory opens through sm.Open and closes through sm.Close.
        /// When it is false it does neither, and unlike the earlier lookups it does not close a
        /// connection the manager leaves open.
        /// </summary>
        public static string[] GetDatabases(DataProviderType providerType, string connectionString, bool shouldOpenAndClose)
        {
            string[] databaseNames = null;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);
                if (shouldOpenAndClose)
                {
                    // Must precede GetDatabases, which takes no flag of its own and relies on the
                    // connection being ready.
                    sm.Open();
                }
                databaseNames = sm.GetDatabases();
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            // Closes through the manager rather than its Connection, matching the
                            // sm.Open call above.
                            sm.Close();
                        }
                    }
                }
                throw new Exception("An exception occurred in GetDatabases: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        // Also runs on success, so with the flag set, the connection opened above
                        // is closed before the names are returned.
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }

                }
            }

            return databaseNames;
        }

        /// <summary>
        /// Same open/close handling as the overload above, with opt forwarded to the manager's
        /// GetDatabases.
        /// </summary>
        public static string[] GetDatabases(DataProviderType providerType, string connectionString, bool shouldOpenAndClose, DatabaseNameListingOptions opt)
        {
            string[] databaseNames = null;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);
                if (shouldOpenAndClose)
                {
                    sm.Open();
                }
                databaseNames = sm.GetDatabases(opt);
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }
                }
                throw new Exception("An exception occurred in GetDatabases: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }

                }
            }

            return databaseNames;
        }

        /// <summary>
        /// The flag is used twice here. The factory opens the connection when it is true, and it
        /// also passes the flag to the manager's GetDatabasesAsDataTable. With true, the manager
        /// therefore receives an already-open connection together with the flag.
        /// </summary>
        public static DataTable GetDatabasesAsDataTable(DataProviderType providerType, string connectionString, bool shouldOpenAndClose, DatabaseNameListingOptions opt)
        {
            DataTable dataTable = null;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);
                if (shouldOpenAndClose)
                {
                    sm.Open();
                }
                // The factory still checks State before closing afterwards, so it does not call
                // Close again if the manager has already closed the connection.
                dataTable = sm.GetDatabasesAsDataTable(shouldOpenAndClose, opt);
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }
                }
                throw new Exception("An exception occurred in GetDatabases: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }

                }
            }

            return dataTable;
        }

        /// <summary>
        /// Defaults shouldOpenAndClose to false.
        /// </summary>
        public static string[] GetTables(DataProviderType providerType, string connectionString)
        {
            return GetTables(providerType, connectionString, false);
        }

        public static string[] GetTables(string database, DataProviderType providerType, string connectionString)
        {
            return GetTables(database, providerType, connectionString, false);
        }

        /// <summary>
        /// The factory's flag decides whether it opens and closes the connection. The manager's
        /// GetTables is always passed false, which leaves connection handling to this method.
        /// </summary>
        public static string[] GetTables(DataProviderType providerType, string connectionString, bool shouldOpenAndClose)
        {
            string[] tables = null;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);
                if (shouldOpenAndClose)
                {
                    sm.Open();
                }
                // The fixed false applies whatever the caller passed, so the caller's flag only
                // affects the factory's own Open and Close.
                tables = sm.GetTables(false);
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }
                }
                throw new Exception("An exception occurred in GetTables: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }

                }
            }

            return tables;
        }

        /// <summary>
        /// Database-qualified version; database goes to the manager's GetTables with the same fixed
        /// false.
        /// </summary>
        public static string[] GetTables(string database, DataProviderType providerType, string connectionString, bool shouldOpenAndClose)
        {
            string[] tables = null;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);
                if (shouldOpenAndClose)
                {
                    sm.Open();
                }
                tables = sm.GetTables(database, false);
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }
                }
                throw new Exception("An exception occurred in GetTables: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }

                }
            }

            return tables;
        }

        /// <summary>
        /// Defaults shouldOpenAndClose to false, like GetTables.
        /// </summary>
        public static DataTable GetTablesAsDataTable(DataProviderType providerType, string connectionString)
        {
            return GetTablesAsDataTable(providerType, connectionString, false);
        }

        


        /// <summary>
        /// Same open/close handling as GetTables, returning the manager's DataTable instead of a
        /// name array.
        /// </summary>
        public static DataTable GetTablesAsDataTable(DataProviderType providerType, string connectionString, bool shouldOpenAndClose)
        {
            DataTable dt = null;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);
                if (shouldOpenAndClose)
                {
                    sm.Open();
                }
                dt = sm.GetTablesAsDataTable(false);
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }
                }
                throw new Exception("An exception occurred in GetTables: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }

                }
            }

            return dt;
        }

        /// <summary>
        /// Database-qualified DataTable version; the manager again receives a fixed false.
        /// </summary>
        public static DataTable GetTablesAsDataTable(string database, DataProviderType providerType, string connectionString, bool shouldOpenAndClose)
        {
            DataTable dt = null;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);
                if (shouldOpenAndClose)
                {
                    sm.Open();
                }
                // A null result from the manager is returned as is; nothing here replaces it with
                // an empty table.
                dt = sm.GetTablesAsDataTable(database, false);
            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }
                }
                throw new Exception("An exception occurred in GetTables: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (shouldOpenAndClose)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }

                }
            }

            return dt;
        }

        /// <summary>
        /// Defaults shouldOpenAndClose to false.
        /// </summary>
        public static string[] GetTableIndexes(DataProviderType providerType, string connectionString, string tableName)
        {
            return GetTableIndexes(providerType, connectionString, tableName, false);
        }

        /// <summary>
        /// Only the manager sees shouldOpenAndClose. The factory neither opens nor closes a
        /// connection here and has no finally block, so the connection state after the call is
        /// whatever the manager leaves.
        /// </summary>
        public static string[] GetTableIndexes(DataProviderType providerType, string connectionString, string tableName, bool shouldOpenAndClose)
        {
            string[] indexNames = null;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);
                indexNames = sm.GetTableIndexes(tableName, shouldOpenAndClose);

            }
            catch (Exception e)
            {
                // The wrapped message names GetTableIndexes; the original exception is the
                // InnerException.
                throw new Exception("An exception occurred in GetTableIndexes: " + e.Message, e);
            }

            return indexNames;
        }

        /// <summary>
        /// Defaults shouldOpenAndClose to false.
        /// </summary>
        public static string[] GetTableSpatialIndexes(DataProviderType providerType, string connectionString, string tableName)
        {
            return GetTableSpatialIndexes(providerType, connectionString, tableName, false);
        }

        /// <summary>
        /// Same pass-through pattern as GetTableIndexes, with no connection handling in the
        /// factory.
        /// </summary>
        public static string[] GetTableSpatialIndexes(DataProviderType providerType, string connectionString, string tableName, bool shouldOpenAndClose)
        {
            string[] indexNames = null;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);
                indexNames = sm.GetTableSpatialIndexes(tableName, shouldOpenAndClose);

            }
            catch (Exception e)
            {
                throw new Exception("An exception occurred in GetTableSpatialIndexes: " + e.Message, e);
            }

            return indexNames;
        }

        /// <summary>
        /// No default overload exists, so callers must always choose the flag. The result is a
        /// single index name from the manager, or whatever it returns when none exists.
        /// </summary>
        public static string GetTableClusteredIndex(DataProviderType providerType, string connectionString, string tableName, bool shouldOpenAndClose)
        {
            string indexName = null;

            ISchemaManager sm = null;
            try
            {
                sm = GetSchemaManager(providerType, connectionString);
                indexName = sm.GetTableClusteredIndex(tableName, shouldOpenAndClose);
            }
            catch (Exception e)
            {
                throw new Exception("An exception occurred in GetTableClusteredIndex: " + e.Message, e);
            }

            return indexName;
        }

        /// <summary>
        /// Passes false for AssumeFirstUniqeColumnAsPrimaryKey. Being internal, it is reachable
        /// only inside this assembly; outside callers use the six-argument version.
        /// </summary>
        internal static void AddTableToDatabase(DataProviderType DataProviderType, string ConnectionString, DataTable dataTable, bool createTable, bool insertData)
        {
            AddTableToDatabase(DataProviderType, ConnectionString,  dataTable,createTable, insertData, false);
        }

        /// <summary>
        /// createTable, insertData and the primary-key flag are passed through unchanged. Unlike
        /// the overloads taking a table name below, no connection is opened here before the manager
        /// call. Cleanup disposes the query manager and the manager as in ColumnExists.
        /// </summary>
        public static void AddTableToDatabase(DataProviderType providerType, string connectionString, DataTable dataTable, bool createTable, bool insertData, bool AssumeFirstUniqeColumnAsPrimaryKey)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                sm.AddTableToDatabase(dataTable, createTable, insertData, AssumeFirstUniqeColumnAsPrimaryKey);

            }
            catch (Exception e)
            {
                // Cleanup order: close, dispose and clear the query manager; close the schema
                // manager's connection; dispose the manager; then set sm to null so finally skips
                // it.
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in AddTableToDatabase: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }

        /// <summary>
        /// Creates the table described by tableDefinition, also without opening a connection first,
        /// and with the same dispose-on-exit cleanup.
        /// </summary>
        public static void AddTableToDatabase(DataProviderType providerType, string connectionString, TableDefinition tableDefinition)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                sm.AddTableToDatabase(tableDefinition);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in AddTableToDatabase: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }

        /// <summary>
        /// Opens sm.Connection before the manager call, as the remaining Add methods do.
        /// </summary>
        public static void AddTableToDatabase(DataProviderType providerType, string connectionString, string tableName, bool includeUniqueIdentifier)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                // If Open throws, sm is already set, so the catch still disposes the query manager
                // and the manager before rethrowing.
                sm.Connection.Open();
                sm.AddTableToDatabase(tableName, includeUniqueIdentifier);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in AddTableToDatabase: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }

        /// <summary>
        /// All the names go to the manager in one call on one open connection. A failure is wrapped
        /// once for the whole array, and the message names no particular table.
        /// </summary>
        public static void AddTablesToDatabase(DataProviderType providerType, string connectionString, string[] tableNames, bool includeUniqueIdentifier)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                sm.Connection.Open();
                sm.AddTablesToDatabase(tableNames, includeUniqueIdentifier);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in AddTablesToDatabase: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }

        /// <summary>
        /// Passes the caller's createSQL text and the table name to the manager on an opened
        /// connection, with the same dispose-on-exit cleanup.
        /// </summary>
        public static void AddTableToDatabase(DataProviderType providerType, string connectionString, string tableName, string createSQL)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                sm.Connection.Open();
                sm.AddTableToDatabase(tableName, createSQL);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in AddTablesToDatabase: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }

        /// <summary>
        /// Opens the query manager's connection rather than sm.Connection, as do the other Remove
        /// methods below, while the Add methods open sm.Connection. Changing one group's Open
        /// target without the other changes which connection the manager call runs on.
        /// </summary>
        public static void RemoveTableFromDatabase(DataProviderType providerType, string connectionString, string tableName)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                // If QueryManager is null, this line throws a NullReferenceException, which is
                // wrapped. The catch then skips the query-manager step and still disposes the
                // manager.
                sm.QueryManager.Connection.Open();
                sm.RemoveTableFromDatabase(tableName);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in RemoveTableFromDatabase: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }

        /// <summary>
        /// Same setup as RemoveTableFromDatabase, with the index name passed through unchanged.
        /// </summary>
        public static void RemoveIndexFromTable(DataProviderType providerType, string connectionString, string tableName, string indexName)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                sm.QueryManager.Connection.Open();
                sm.RemoveIndexFromTable(tableName, indexName);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in RemoveTableFromDatabase: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }

        /// <summary>
        /// Same setup as RemoveIndexFromTable, calling the manager's spatial-index variant.
        /// </summary>
        public static void RemoveSpatialIndexFromTable(DataProviderType providerType, string connectionString, string tableName, string indexName)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                sm.QueryManager.Connection.Open();
                sm.RemoveSpatialIndexFromTable(tableName, indexName);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in RemoveSpatialIndexFromTable: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }

        /// <summary>
        /// Same setup, with the constraint name passed through unchanged.
        /// </summary>
        public static void RemoveConstraintFromTable(DataProviderType providerType, string connectionString, string tableName, string constraintName)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                sm.QueryManager.Connection.Open();
                sm.RemoveConstraintFromTable(tableName, constraintName);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in RemoveConstraintFromTable: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }

        /// <summary>
        /// Opens sm.Connection like the other Add methods, and passes the table name and the
        /// caller's createSQL for the index unchanged.
        /// </summary>
        public static void AddIndexToDatabase(DataProviderType providerType, string connectionString, string tableName, string createSQL)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                sm.Connection.Open();
                sm.AddIndexToDatabase(tableName, createSQL);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in AddIndexToDatabase: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }

        /// <summary>
        /// Opens sm.Connection and passes tableName and createSQL to the manager's
        /// AddViewToDatabase as given.
        /// </summary>
        public static void AddViewToDatabase(DataProviderType providerType, string connectionString, string tableName, string createSQL)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                sm.Connection.Open();
                sm.AddViewToDatabase(tableName, createSQL);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in AddViewToDatabase: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }

        
        /// <summary>
        /// Adds a column given only its data type. Nullability, length and precision are left to
        /// the manager's three-argument AddColumnToTable.
        /// </summary>
        public static void AddColumnToTable(DataProviderType providerType, string connectionString, string tableName, string columnName, DatabaseSuperDataType dataType)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                sm.Connection.Open();
                sm.AddColumnToTable(tableName, columnName, dataType);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in AddColumnToTable: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }

        
        /// <summary>
        /// Passes nullable, maxLength and precision through unchanged. Their valid ranges are
        /// whatever the manager's AddColumnToTable accepts; nothing here checks them.
        /// </summary>
        public static void AddColumnToTable(DataProviderType providerType, string connectionString, string tableName, string columnName, DatabaseSuperDataType dataType, bool nullable, int maxLength, int precision)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                sm.Connection.Open();
                sm.AddColumnToTable(tableName, columnName, dataType, nullable, maxLength, precision);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in AddColumnToTable: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }



        /// <summary>
        /// Opens sm.Connection and hands the sql text to the manager's
        /// AddStoredProcedureToDatabase. The same close-and-dispose cleanup runs on success and on
        /// failure.
        /// </summary>
        public static void AddStoredProcedureToDatabase(DataProviderType providerType, string connectionString, string sql)
        {

            ISchemaManager sm = null;
            try
            {

                sm = GetSchemaManager(providerType, connectionString);
                sm.Connection.Open();
                sm.AddStoredProcedureToDatabase(sql);

            }
            catch (Exception e)
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
                throw new Exception("An exception occurred in AddStoredProcedureToDatabase: " + e.Message, e);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm != null)
                    {
                        if (sm.QueryManager != null)
                        {
                            if (sm.QueryManager.Connection.State != ConnectionState.Closed)
                            {
                                sm.QueryManager.Close();
                            }
                            sm.QueryManager.Dispose();
                            sm.QueryManager = null;
                        }
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Connection.Close();
                        }
                    }
                    sm.Dispose();
                    sm = null;
                }
            }

        }
        #endregion
    }

    
}
