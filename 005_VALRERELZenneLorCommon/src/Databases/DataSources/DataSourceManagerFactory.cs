/*
 * Builds an IDataSourceManager for a chosen data provider and hands out ready instances. ODBC, OLE
 * DB, SQL Server and ESRI shapefile managers are constructed directly. MySql and Teradata managers
 * are loaded by file path from the DLL folder and created through reflection. CreateDatabase and
 * Validate each build a new manager from the same settings and forward the call to it, so no
 * manager outlives a single call.
 */
using System;
using System.IO;
using System.Reflection;
using VALREREL.ZenneLor.Common.Core.Databases;

using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.SqlServer;

namespace VALREREL.ZenneLor.Common.Databases.DataSources
{
    /// <summary>
    /// Holds only static members and cannot be instantiated, because its constructor is private.
    /// </summary>
    public sealed class DataSourceManagerFactory
    {
        private DataSourceManagerFactory() { }

        /// <summary>
        /// Takes the DLL folder from the current AppDomain's base directory and forwards everything
        /// else unchanged to the full overload.
        /// </summary>
        public static IDataSourceManager GetDataSourceManager(DataProviderType providerType, string location, string defaultDatabase, string userName, string password, string[] parameters)
        {
            return GetDataSourceManager(AppDomain.CurrentDomain.BaseDirectory, providerType, location, defaultDatabase, userName, password, parameters);
        }

        public static IDataSourceManager GetDataSourceManager(string pathToDatabaseDLLs, DataProviderType providerType, string location, string defaultDatabase, string userName, string password, string[] parameters)
        {
            IDataSourceManager ret = null;
            // Both a null and an empty path are rejected here, before any provider is chosen,
            // because every branch below either passes the path on or builds a file name from it.
            if (string.IsNullOrEmpty(pathToDatabaseDLLs))
            {
                throw new Exception("Path to database DLLs cannot be null");
            }
           
            switch (providerType)
            {
                case DataProviderType.Odbc:
                    ret = new Odbc.OdbcDataSourceManager(pathToDatabaseDLLs, location, defaultDatabase, userName, password, parameters);
                    break;
                case DataProviderType.OleDb:
                    ret = new OleDb.OleDbDataSourceManager(pathToDatabaseDLLs, location, defaultDatabase, userName, password, parameters);
                    break;
                case DataProviderType.MySql:
                    // Assembly.LoadFile needs an absolute path, so a relative pathToDatabaseDLLs
                    // fails here. The base-directory overload always supplies an absolute one.
                    System.Reflection.Assembly mySqlAssembly = System.Reflection.Assembly.LoadFile(Path.Combine(pathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                    // The type is looked up case-sensitively, and the five constructor arguments
                    // leave out pathToDatabaseDLLs. Assembly.CreateInstance returns null when the
                    // type name is not found, so ret can be null on this branch.
                    ret = (IDataSourceManager)mySqlAssembly.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlDataSourceManager", false, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { location, defaultDatabase, userName, password, parameters }, null, null);
                    break;

                
                case DataProviderType.SqlServer:
                    ret = new Databases.SqlServer.SqlServerDataSourceManager(pathToDatabaseDLLs, location, defaultDatabase, userName, password, parameters);
                  
                    break;
                case DataProviderType.Teradata:
                    // Follows the same load-by-file pattern as MySql, with the same five-argument
                    // constructor, and can return null when the type name does not match.
                    Assembly teradataAssembly = Assembly.LoadFile(Path.Combine(pathToDatabaseDLLs, "VALREREL.ZenneLor.Common.Utils.Databases.TeraData.dll"));
                    ret = (IDataSourceManager)teradataAssembly.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.TeraData.TeradataDataSourceManager", false, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { location, defaultDatabase, userName, password, parameters }, null, null);
                    break;
                case DataProviderType.ESRI:
                    ret = new Databases.Shapefiles.ShapefileDataSourceManager(pathToDatabaseDLLs, location, defaultDatabase, userName, password, parameters);
                    break;
                default:
                    // Any enum value without a case above ends up here, and so does an integer
                    // cast to DataProviderType that has no named member.
                    throw new Exception("Unexpected DataProvider: " + providerType);
            }
            return ret;
        }

        public static void CreateDatabase(string pathToDatabaseDLLs, DataProviderType providerType, string location, string defaultDatabase, string userName, string password, string[] parameters, DatabaseType databaseType, string databaseName)
        {
            // The manager built here is used for one call and then dropped.
            IDataSourceManager dataSourceManager = GetDataSourceManager(pathToDatabaseDLLs, providerType, location, defaultDatabase, userName, password, parameters);
            dataSourceManager.CreateDatabase(databaseType, databaseName);
        }

        public static bool Validate(string pathToDatabaseDLLs, DataProviderType providerType, string location, string defaultDatabase, string userName, string password, string[] parameters, DatabaseType databaseType, string databaseName)
        {
            // Returns whatever the provider-specific manager reports for this database type and
            // name.
            IDataSourceManager dataSourceManager = GetDataSourceManager(pathToDatabaseDLLs, providerType, location, defaultDatabase, userName, password, parameters);
            return dataSourceManager.Validate(databaseType, databaseName);
        }
    }
}
