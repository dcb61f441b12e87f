using System;
using System.Data;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;

namespace VALREREL.ZenneLor.Common.Utils.Databases.TeraData
{
    /// <summary>
    /// Creates and validates the databases of the Teradata system Location names, through the
    /// .NET Data Provider for Teradata as QueryManager loads it.
    /// </summary>
    public class TeradataDataSourceManager : AbstractDataSourceManager
    {
        #region Constants

        /// <summary>
        /// The name the server panels validate a login with, SQL Server's system database;
        /// Teradata has none of that name.
        /// </summary>
        private const string LoginCheckDatabaseName = "master";

        #endregion

        #region Constructors

        public TeradataDataSourceManager()
            : base(DataProviderType.Teradata)
        {
        }

        public TeradataDataSourceManager(string location, string defaultDatabase, string userName, string password, string[] parameters)
            : base(DataProviderType.Teradata, location, defaultDatabase, userName, password, parameters)
        {
        }

        #endregion

        #region Exposed Methods

        /// <summary>
        /// CREATE DATABASE "name" FROM "user" AS PERM = 100000000 (100 MB of the user's space),
        /// on a connection that names no database.
        /// </summary>
        public override void CreateDatabase(DatabaseType databaseType, string databaseName)
        {
            try
            {
                // The database about to be created can't be the connection's target yet.
                string connectionString = new TeradataConnectionStringManager(Location, "", UserName, Password, Parameters).GetConnectionString(DataProviderType.Teradata);
                string sql = TeradataSql.BuildCreateDatabaseStatement(databaseName, UserName, TeradataSql.DefaultPermSpace);
                using (QueryManager qm = new QueryManager(DataProviderType.Teradata, DatabaseType.Teradata, connectionString))
                {
                    qm.ExecuteNonQuery(CommandType.Text, sql, true);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error creating database: " + e.Message, e);
            }
        }

        /// <summary>
        /// Valid means a connection with the named database as its default opens and closes. An
        /// empty name, or "master", checks the login alone: the connection names no database.
        /// Any exception gives false.
        /// </summary>
        public override bool Validate(DatabaseType databaseType, string databaseName)
        {
            bool isValid = true;
            try
            {
                string database = string.Equals(databaseName, LoginCheckDatabaseName, StringComparison.OrdinalIgnoreCase) ? "" : databaseName;
                string connectionString = new TeradataConnectionStringManager(Location, database, UserName, Password, Parameters).GetConnectionString(DataProviderType.Teradata);
                using (QueryManager qm = new QueryManager(DataProviderType.Teradata, DatabaseType.Teradata, connectionString))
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

        #endregion
    }
}
