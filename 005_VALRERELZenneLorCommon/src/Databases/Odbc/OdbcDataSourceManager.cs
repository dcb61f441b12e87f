/*
 * Runs database creation and validation for an ODBC data source by handing each call to a
 * provider-specific manager chosen by DatabaseType. The Access and MySQL managers are loaded by
 * reflection from DLLs in PathToDatabaseDLLs. They are built with the stored Location,
 * DefaultDatabase, UserName, Password and Parameters, while the SQL Server manager is constructed
 * directly. A new handler is built on every call and dropped afterwards, so this class keeps no
 * handler between calls. The constructors only fill the inherited settings, which must be in place
 * before CreateDatabase or Validate runs.
 */
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using System;
using System.Reflection;
using System.IO;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Utils.Files;

namespace VALREREL.ZenneLor.Common.Databases.Odbc
{
    public class OdbcDataSourceManager : AbstractDataSourceManager
    {
        #region Constructors
        /// <summary>
        /// Assigns no connection setting and no PathToDatabaseDLLs; only the provider type is
        /// fixed.
        /// </summary>
        public OdbcDataSourceManager()
        {
            this.ProviderType = DataProviderType.Odbc;
        }

        /// <summary>
        /// Stores the connection settings that CreateDatabase and Validate pass on to the chosen
        /// handler, but leaves PathToDatabaseDLLs unassigned.
        /// </summary>
        public OdbcDataSourceManager(string location, string defualtDatabase, string userName, string password, string[] parameters)
        {
            this.ProviderType = DataProviderType.Odbc;
            Location = location;
            DefaultDatabase = defualtDatabase;
            UserName = userName;
            Password = password;
            Parameters = parameters;
        }

        /// <summary>
        /// PathToDatabaseDLLs is set only by this constructor. The other constructors load the
        /// Access or MySQL handler from the application's base folder.
        /// </summary>
        public OdbcDataSourceManager(string pathToDatbaseDLLs, string location, string defualtDatabase, string userName, string password, string[] parameters)
        {
            this.ProviderType = DataProviderType.Odbc;
            Location = location;
            DefaultDatabase = defualtDatabase;
            UserName = userName;
            Password = password;
            Parameters = parameters;
            PathToDatabaseDLLs = pathToDatbaseDLLs;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Access and Access2007 share one branch, and the DatabaseType is passed through
        /// unchanged, so the loaded Access manager is the one that tells them apart. Any
        /// DatabaseType other than the four listed throws before any DLL is loaded.
        /// </summary>
        public override void CreateDatabase(DatabaseType databaseType, string databaseName)
        {
            IDataSourceManager dataSourceManager = null;

            switch (databaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.Access2007:
                    // Assembly.LoadFile takes an absolute path, so PathToDatabaseDLLs must be
                    // rooted. CreateInstance looks the type up by its full name, ignoring case. It
                    // returns null if nothing matches, and then no database is created and no
                    // error is raised.
                    Assembly assemblyA = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));
                    dataSourceManager = (IDataSourceManager)assemblyA.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessDataSourceManager", true, System.Reflection.BindingFlags.Default, null, new object[] { Location, DefaultDatabase, UserName, Password, Parameters }, null, null);
                    break;
                case DatabaseType.MySql:
                    // Unlike the Access lookup, this type name is matched case-sensitively. The
                    // cast throws InvalidCastException if the type found does not implement
                    // IDataSourceManager.
                    Assembly assemblyM = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                    // The connection settings are passed in constructor order, as for Access.
                    dataSourceManager = (IDataSourceManager)assemblyM.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlDataSourceManager", false, System.Reflection.BindingFlags.CreateInstance | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, new object[] { Location, DefaultDatabase, UserName, Password, Parameters }, null, null);
                    break;
                case DatabaseType.SqlServer:
                    // SQL Server needs no DLL path, so this branch works whichever constructor was
                    // used.
                    dataSourceManager = new SqlServerDataSourceManager(Location, DefaultDatabase, UserName, Password, Parameters);
                    break;
                default:
                    throw new Exception("Unexpected or unimplemented DatabaseType: " + databaseType);
            }

            if (dataSourceManager != null)
            {
                dataSourceManager.CreateDatabase(databaseType, databaseName);
            }
        }

        /// <summary>
        /// Uses the same dispatch as CreateDatabase, so the same DLLs, type names and exceptions
        /// apply. The result is false, not an error, when reflection finds no matching type;
        /// otherwise it is whatever the handler's Validate returns.
        /// </summary>
        public override bool Validate(DatabaseType databaseType, string databaseName)
        {
            bool ret = false;

            IDataSourceManager dataSourceManager = null;

            switch (databaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.Access2007:
                    Assembly assemblyA = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));
                    dataSourceManager = (IDataSourceManager)assemblyA.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessDataSourceManager", true, System.Reflection.BindingFlags.Default, null, new object[] { Location, DefaultDatabase, UserName, Password, Parameters }, null, null);
                    break;
                case DatabaseType.MySql:
                    Assembly assemblyM = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                    // As in CreateDatabase, the DLL is loaded again on every call, and the MySQL
                    // type name is matched case-sensitively.
                    dataSourceManager = (IDataSourceManager)assemblyM.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlDataSourceManager", false, System.Reflection.BindingFlags.CreateInstance | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, new object[] { Location, DefaultDatabase, UserName, Password, Parameters }, null, null);
                    break;
                case DatabaseType.SqlServer:
                    dataSourceManager = new SqlServerDataSourceManager(Location, DefaultDatabase, UserName, Password, Parameters);
                    break;
                default:
                    throw new Exception("Unexpected or unimplemented DatabaseType: " + databaseType);
            }

            if (dataSourceManager != null)
            {
                ret = dataSourceManager.Validate(databaseType, databaseName);
            }

            return ret;
        }

        #endregion
    }
}
