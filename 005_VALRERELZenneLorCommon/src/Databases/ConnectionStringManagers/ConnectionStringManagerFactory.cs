/*
 * Picks and builds a connection string manager for a database type. SQL Server, Dbf, Shapefile and
 * Text managers are built directly, while Teradata, Access and MySql managers are loaded by
 * reflection from separate assemblies in a given folder. The shorter overloads pass null for
 * missing credentials and parameters, and use the application's base directory when no folder is
 * given; all of them end in the seven-argument overload. The two GetConnectionString helpers build
 * a manager this way and then ask it for the string for one data provider type.
 */
using System;
using System.IO;
using System.Reflection;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Dbf;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.Shapefiles;
using VALREREL.ZenneLor.Common.Databases.Text;

namespace VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers
{
    /// <summary>
    /// All members are static, and the private constructor below keeps the class from being
    /// instantiated.
    /// </summary>
    public sealed class ConnectionStringManagerFactory
    {
        private ConnectionStringManagerFactory()
        {
        }

        /// <summary>
        /// For a file database without credentials: location is its folder, defaultDatabase its
        /// file.
        /// </summary>
        public static IConnectionStringManager GetConnectionStringManager(DatabaseType databaseType, string location, string defaultDatabase)
        {
            // User name, password and parameters are all null, and the next overload supplies the
            // base directory as the assembly folder.
            return GetConnectionStringManager(databaseType, location, defaultDatabase, null, null, null);
        }

        public static IConnectionStringManager GetConnectionStringManager(string pathToDatabaseDLLs, DatabaseType databaseType, string location, string defaultDatabase)
        {
            // Credentials are null as above, but the reflected managers are loaded from
            // pathToDatabaseDLLs instead of the base directory.
            return GetConnectionStringManager(pathToDatabaseDLLs, databaseType, location, defaultDatabase, null, null, null);
        }

        public static IConnectionStringManager GetConnectionStringManager(DatabaseType databaseType, string location, string defaultDatabase, string userName, string password, string[] parameters)
        {
            // The add-on kinds are looked for in the program's own folder.
            return GetConnectionStringManager(AppDomain.CurrentDomain.BaseDirectory, databaseType, location, defaultDatabase, userName, password, parameters);
        }

        /// <summary>
        /// Each branch tests databaseType for equality, so the order of the branches does not
        /// change the result; any type not listed throws before PathToDatabaseDLLs is set.
        /// </summary>
        public static IConnectionStringManager GetConnectionStringManager(string pathToDatabaseDLLs, DatabaseType databaseType, string location, string defaultDatabase, string userName, string password, string[] parameters)
        {
            IConnectionStringManager connectionStringManager = null;

            if (databaseType == DatabaseType.SqlServer)
            {
                connectionStringManager = new SqlServerConnectionStringManager(location, defaultDatabase, userName, password, parameters);
            }
            else if (databaseType == DatabaseType.Teradata)
            {
                // Assembly.LoadFile needs an absolute path, so a relative pathToDatabaseDLLs makes
                // it throw, as does a missing file; the constructor must accept location,
                // defaultDatabase, userName, password and parameters in that order.
                Assembly assembly = Assembly.LoadFile(Path.Combine(pathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.TeraData.dll"));
                // CreateInstance returns null if the type name is not found, which surfaces as a
                // NullReferenceException below.
                connectionStringManager = (IConnectionStringManager)assembly.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.TeraData.TeradataConnectionStringManager", false, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { location, defaultDatabase, userName, password, parameters }, null, null);
            }
            else if (databaseType == DatabaseType.Access || databaseType == DatabaseType.Access2007)
            {
                Assembly assembly = Assembly.LoadFile(Path.Combine(pathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.Access.dll"));

                // Like the Teradata and MySql branches, this passes the connection arguments to the
                // constructor; the type name is matched ignoring case.
                connectionStringManager = (IConnectionStringManager)assembly.CreateInstance("VALREREL.ZenneLor.Common.Databases.Access.AccessConnectionStringManager", true, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { location, defaultDatabase, userName, password, parameters }, null, null);
            }
            else if (databaseType == DatabaseType.Dbf)
            {
                connectionStringManager = new DbfConnectionStringManager(location, defaultDatabase, userName, password, parameters);
            }
            else if (databaseType == DatabaseType.MySql)
            {
                // Unlike the Access branch, ignoreCase is false here, so the type name must match
                // its case exactly.
                Assembly assembly = Assembly.LoadFile(Path.Combine(pathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                connectionStringManager = (IConnectionStringManager)assembly.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlConnectionStringManager", false, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { location, defaultDatabase, userName, password, parameters }, null, null);
            }
            else if (databaseType == DatabaseType.Shapefile)
            {
                connectionStringManager = new ShapefileConnectionStringManager(location, defaultDatabase, userName, password, parameters);
            }
            else if (databaseType == DatabaseType.Text)
            {
                connectionStringManager = new TextConnectionStringManager(location, defaultDatabase, userName, password, parameters);
            }
            else
            {
                // Any other DatabaseType value, including an integer cast to the enum, ends here,
                // and the message shows the enum's name or its number.
                throw new Exception("Unexpected Database: " + databaseType);
            }

            // Set after construction so every manager carries the folder used to resolve it,
            // whether it was built directly or by reflection; for the built-in kinds this is still
            // the folder passed in or the base directory.
            connectionStringManager.PathToDatabaseDLLs = pathToDatabaseDLLs;

            return connectionStringManager;
        }

        public static string GetConnectionString(DatabaseType databaseType, string location, string defaultDatabase, string userName, string password, string[] parameters, DataProviderType dataProviderType)
        {
            IConnectionStringManager connectionStringManager = GetConnectionStringManager(databaseType, location, defaultDatabase, userName, password, parameters);
            // The manager is built for this one call and then dropped; the string comes from its
            // GetConnectionString for the requested provider type.
            return connectionStringManager.GetConnectionString(dataProviderType);
        }

        public static string GetConnectionString(string databaseDLLPath, DatabaseType databaseType, string location, string defaultDatabase, string userName, string password, string[] parameters, DataProviderType dataProviderType)
        {
            IConnectionStringManager connectionStringManager = GetConnectionStringManager(databaseDLLPath, databaseType, location, defaultDatabase, userName, password, parameters);
            // Same as the helper above, except that the reflected managers come from
            // databaseDLLPath rather than the base directory.
            return connectionStringManager.GetConnectionString(dataProviderType);
        }
    }
}
