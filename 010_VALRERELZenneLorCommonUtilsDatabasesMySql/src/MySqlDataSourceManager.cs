using System;
using System.Data;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;

namespace VALREREL.ZenneLor.Common.Utils.Databases.MySql
{
    /// <summary>
    /// Creates and validates the databases of a MySQL server named by Location.
    /// </summary>
    public class MySqlDataSourceManager : AbstractDataSourceManager
    {
        public MySqlDataSourceManager()
            : base(DataProviderType.MySql)
        {
        }

        public MySqlDataSourceManager(string location, string defaultDatabase, string userName, string password, string[] parameters)
            : base(DataProviderType.MySql, location, defaultDatabase, userName, password, parameters)
        {
        }

        public override void CreateDatabase(DatabaseType databaseType, string databaseName)
        {
            try
            {
                // The database about to be created can't be the connection's target yet.
                string connectionString = new MySqlConnectionStringManager(Location, "", UserName, Password, Parameters).GetConnectionString(DataProviderType.MySql);
                using (QueryManager qm = new QueryManager(DataProviderType.MySql, DatabaseType.MySql, connectionString))
                {
                    qm.ExecuteNonQuery(CommandType.Text, "CREATE DATABASE IF NOT EXISTS `" + databaseName.Replace("`", "``") + "`", true);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error creating database: " + e.Message, e);
            }
        }

        /// <summary>
        /// Valid means only that a connection to the named database opens and closes.
        /// </summary>
        public override bool Validate(DatabaseType databaseType, string databaseName)
        {
            bool isValid = true;
            try
            {
                string connectionString = new MySqlConnectionStringManager(Location, databaseName, UserName, Password, Parameters).GetConnectionString(DataProviderType.MySql);
                using (QueryManager qm = new QueryManager(DataProviderType.MySql, DatabaseType.MySql, connectionString))
                {
                    qm.Open();
                    qm.Close();
                }
            }
            catch (Exception)
            {
                isValid = false;
            }
            return isValid;
        }
    }
}
