/*
 * An OLE DB data source manager that neither creates nor validates databases itself. For each call
 * it picks a manager by database type: Access and Access2007 come from an assembly loaded under
 * PathToDatabaseDLLs, MySql likewise, and SqlServer is constructed directly. The call is then
 * forwarded to that manager. The constructors only copy connection settings into base-class
 * properties, and those settings are passed on to every delegated manager.
 */
using System;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Reflection;
using System.Web.Security;
using System.IO;

using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.DataSources;

namespace VALREREL.ZenneLor.Common.Databases.OleDb
{
    public class OleDbDataSourceManager : AbstractDataSourceManager
    {

        /// <summary>
        /// Sets only the provider type. Location, credentials and the DLL path are left as the base
        /// class initialises them.
        /// </summary>
        public OleDbDataSourceManager()
        {
            ProviderType = DataProviderType.OleDb;
        }

        /// <summary>
        /// PathToDatabaseDLLs stays at the application's base folder here, so the Access and MySql
        /// assemblies are loaded from there.
        /// </summary>
        public OleDbDataSourceManager(string location, string defualtDatabase, string userName, string password, string[] parameters)
        {
            ProviderType = DataProviderType.OleDb;
            Location = location;
            DefaultDatabase = defualtDatabase;
            UserName = userName;
            Password = password;
            Parameters = parameters;
        }

        /// <summary>
        /// Use this overload when the Access or MySql assemblies sit in another folder, since they
        /// are resolved under pathToDatabaseDLLs.
        /// </summary>
        public OleDbDataSourceManager(string pathToDatabaseDLLs, string location, string defualtDatabase, string userName, string password, string[] parameters)
        {
            ProviderType = DataProviderType.OleDb;
            Location = location;
            DefaultDatabase = defualtDatabase;
            UserName = userName;
            Password = password;
            Parameters = parameters;
            PathToDatabaseDLLs = pathToDatabaseDLLs;
        }

        /// <summary>
        /// Chooses a manager for databaseType, builds it from this instance's settings, and lets it
        /// create databaseName.
        /// </summary>
        public override void CreateDatabase(DatabaseType databaseType, string databaseName)
        {
            Assembly tempAssembly;
            IDataSourceManager dataSourceManager = null;

            switch (databaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.Access2007:
                    // Access and Access2007 share one assembly and one manager type. The inner
                    // manager receives the original databaseType, so it can still tell the two
                    // apart.
                    tempAssembly = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));
                    // This type name is matched case-insensitively, unlike the MySql one. Its
                    // namespace does not follow the assembly's file name.
                    dataSourceManager = (IDataSourceManager)tempAssembly.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessDataSourceManager", true, System.Reflection.BindingFlags.CreateInstance | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, new object[] { Location, DefaultDatabase, UserName, Password, Parameters }, null, null);
                    break;
                case DatabaseType.MySql:
                    tempAssembly = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                    dataSourceManager = (IDataSourceManager)tempAssembly.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlDataSourceManager", false, System.Reflection.BindingFlags.CreateInstance | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, new object[] { Location, DefaultDatabase, UserName, Password, Parameters }, null, null);
                    break;
                case DatabaseType.SqlServer:
                    // The SQL Server manager is given the five-argument constructor, so it does
                    // not receive PathToDatabaseDLLs.
                    dataSourceManager = new Databases.SqlServer.SqlServerDataSourceManager(Location, DefaultDatabase, UserName, Password, Parameters);
                     break;
                default:
                    // Database types without a case here, such as Text or Dbf, throw before
                    // anything is loaded.
                    throw new Exception("Unexpected or unimplemented DatabaseType: " + databaseType);
            }

            // CreateInstance returns null when the type name is not found in the assembly. In that
            // case this method returns without creating anything and raises no error.
            if (dataSourceManager != null)
            {
                dataSourceManager.CreateDatabase(databaseType, databaseName);
            }
        }

        /// <summary>
        /// Uses the same selection as CreateDatabase and returns the delegated manager's answer, or
        /// false when no manager could be created.
        /// </summary>
        public override bool Validate(DatabaseType databaseType, string databaseName)
        {
            bool ret = false;
            Assembly tempAssembly;
            IDataSourceManager dataSourceManager = null;

            switch (databaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.Access2007:
                    tempAssembly = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));
                    // Unlike the CreateDatabase branch, the Access manager is created here with
                    // BindingFlags.Default.
                    dataSourceManager = (IDataSourceManager)tempAssembly.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessDataSourceManager", true, System.Reflection.BindingFlags.Default, null, new object[] { Location, DefaultDatabase, UserName, Password, Parameters }, null, null);
                    break;
                case DatabaseType.MySql:
                    tempAssembly = Assembly.LoadFile(Path.Combine(PathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                    dataSourceManager = (IDataSourceManager)tempAssembly.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlDataSourceManager", false, System.Reflection.BindingFlags.CreateInstance | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, new object[] { Location, DefaultDatabase, UserName, Password, Parameters }, null, null);
                    break;
                case DatabaseType.SqlServer:
                    dataSourceManager = new Databases.SqlServer.SqlServerDataSourceManager(Location, DefaultDatabase, UserName, Password, Parameters);
                    break;
                default:
                    throw new Exception("Unexpected or unimplemented DatabaseType: " + databaseType);
            }

            // A null from CreateInstance leaves ret at false, so a missing manager type reads the
            // same as a failed validation.
            if (dataSourceManager != null)
            {
                ret = dataSourceManager.Validate(databaseType, databaseName);
            }
            return ret;
        }
    }
}
