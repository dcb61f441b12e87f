/*
 * Runs SQL Server as a data source: the constructors set the provider type to SqlServer and store
 * the location, default database, credentials and parameters on the base class. CreateDatabase and
 * Validate each build a connection string through ConnectionStringManager and use it with a
 * QueryManager, always passing DatabaseType.SqlServer. CreateDatabase runs a CREATE DATABASE
 * statement with fixed file settings. Validate reports whether a connection to the named database
 * can be opened and closed.
 */
using System;
using VALREREL.ZenneLor.Common.Databases.DataSources;

using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using System.Data;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;

namespace VALREREL.ZenneLor.Common.Databases.SqlServer
{
    public class SqlServerDataSourceManager : AbstractDataSourceManager
    {
        public SqlServerDataSourceManager() : base()
        {
            ProviderType = DataProviderType.SqlServer;
        }

        public SqlServerDataSourceManager(string location, string defualtDatabase, string userName, string password, string[] parameters) : base()
        {
            ProviderType = DataProviderType.SqlServer;

            Location = location;
            DefaultDatabase = defualtDatabase;
            UserName = userName;
            Password = password;
            Parameters = parameters;
        }

        /// <summary>
        /// Only this constructor sets PathToDatabaseDLLs; the other two leave it at whatever the
        /// base sets.
        /// </summary>
        public SqlServerDataSourceManager(string pathToDatabaseDLLs, string location, string defualtDatabase, string userName, string password, string[] parameters) : base()
        {
            ProviderType = DataProviderType.SqlServer;

            Location = location;
            DefaultDatabase = defualtDatabase;
            UserName = userName;
            Password = password;
            Parameters = parameters;
            PathToDatabaseDLLs = pathToDatabaseDLLs;
        }

        public override void CreateDatabase(DatabaseType databaseType, string databaseName)
        {
            try
            {
                // The connection string uses only Location and the stored credentials, not
                // DefaultDatabase or the database being created.
                IConnectionStringManager connectionStringManager = new ConnectionStringManager(DatabaseType.SqlServer, Location, "", UserName, Password, null);
                string connectionString = connectionStringManager.GetConnectionString(DataProviderType.SqlServer);

                QueryManager qm = new QueryManager(DataProviderType.SqlServer, DatabaseType.SqlServer, connectionString);

                // Quotes the name as a bracketed identifier and doubles any closing bracket, so
                // "a]b" becomes "[a]]b]".
                string quotedName = "[" + databaseName.Replace("]", "]]") + "]";
                // The name is also placed inside single-quoted file paths, so quotes are doubled:
                // "O'Neil" gives 'C:\mysql\O''Neil_data.mdf'.
                string fileName = databaseName.Replace("'", "''");

                string sql = "CREATE DATABASE " + quotedName + " ON PRIMARY(Name=test_data, filename = 'C:\\mysql\\" + fileName + "_data.mdf', size=3,maxsize=5, filegrowth=10%)log on(name=mydbb_log, filename='C:\\mysql\\" + fileName + "_log.ldf',size=3,maxsize=20,filegrowth=1)";

                qm.ExecuteNonQuery(CommandType.Text, sql);
            }
            catch (Exception e)
            {
                // Any failure is wrapped, including the NullReferenceException thrown by Replace
                // when databaseName is null.
                string msg = "Error creating database: " + e.Message;
                throw new Exception(msg, e);
            }
        }

        public override bool Validate(DatabaseType databaseType, string databaseName)
        {
            // Stays true unless some step throws; the exception itself is discarded.
            bool isValid = true;
            IQueryManager qm = null;
            try
            {
                IConnectionStringManager connectionStringManager = new ConnectionStringManager(DatabaseType.SqlServer,Location,databaseName,UserName,Password,null);
                string connectionString = connectionStringManager.GetConnectionString(DataProviderType.SqlServer);
                qm = new QueryManager(DataProviderType.SqlServer, DatabaseType.SqlServer, connectionString);

                // Opening and then closing at once only checks that the server and database are
                // reachable with the stored credentials.
                qm.Open();
                qm.Close();
            }
            catch (Exception)
            {
                isValid = false;
            }
            finally
            {
                // qm is still null if building the connection string or the QueryManager failed,
                // so there is nothing to dispose.
                if (qm != null)
                {
                    qm.Dispose();
                }
            }
            return isValid;
        }
    }
}
