using System;
using System.Data.OleDb;
using System.IO;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.DataSources;

namespace VALREREL.ZenneLor.Common.Databases.Access
{
    /// <summary>
    /// Creates and validates the Access files of the folder Location names, with UserName and
    /// Password as the file's user and database password.
    /// </summary>
    public class AccessDataSourceManager : AbstractDataSourceManager
    {
        #region Constructors

        public AccessDataSourceManager(string location, string defaultDatabase, string userName, string password, string[] parameters)
            : base(DataProviderType.OleDb, location, defaultDatabase, userName, password, parameters)
        {
        }

        #endregion

        #region Exposed Methods

        /// <summary>
        /// Creates the empty file databaseName (DefaultDatabase when empty) in Location through
        /// ADOX: a .accdb through ACE, a .mdb through Jet. A name without an extension gets .accdb
        /// for Access2007 and .mdb otherwise. An existing file is an error.
        /// </summary>
        public override void CreateDatabase(DatabaseType databaseType, string databaseName)
        {
            try
            {
                string fileName = string.IsNullOrEmpty(databaseName) ? DefaultDatabase : databaseName;
                if (string.IsNullOrEmpty(fileName))
                {
                    throw new Exception("No database name is given");
                }
                if (string.IsNullOrEmpty(Path.GetExtension(fileName)))
                {
                    fileName = fileName + "." + (databaseType == DatabaseType.Access2007 ? DatabaseExtensions.Access2007 : DatabaseExtensions.Access);
                }

                AccessConnectionStringManager connectionStringManager = GetConnectionStringManager(databaseType, fileName);
                AccessCatalog.CreateDatabase(connectionStringManager.DatabaseFilePath, connectionStringManager.GetConnectionString(DataProviderType.OleDb));
            }
            catch (Exception e)
            {
                throw new Exception("Error creating database: " + e.Message, e);
            }
        }

        /// <summary>
        /// Valid means the file databaseName (DefaultDatabase when empty; a full path is taken as
        /// it is) exists in Location and an OLE DB connection to it opens and closes; any
        /// exception gives false. The Jet and ACE providers are Windows COM servers, so elsewhere
        /// no connection is tried (Mono's OleDbConnection throws as it is made, and its finalizer
        /// then ends the process).
        /// </summary>
        public override bool Validate(DatabaseType databaseType, string databaseName)
        {
            bool isValid = true;
            try
            {
                string fileName = string.IsNullOrEmpty(databaseName) ? DefaultDatabase : databaseName;
                AccessConnectionStringManager connectionStringManager = GetConnectionStringManager(databaseType, fileName);
                if (string.IsNullOrEmpty(fileName) || !File.Exists(connectionStringManager.DatabaseFilePath) || Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    isValid = false;
                }
                else
                {
                    using (OleDbConnection connection = new OleDbConnection(connectionStringManager.GetConnectionString(DataProviderType.OleDb)))
                    {
                        connection.Open();
                        connection.Close();
                    }
                }
            }
            catch (Exception)
            {
                isValid = false;
            }
            return isValid;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The connection strings of fileName in Location; Access2007 chooses ACE even for a .mdb.
        /// </summary>
        private AccessConnectionStringManager GetConnectionStringManager(DatabaseType databaseType, string fileName)
        {
            AccessConnectionStringManager connectionStringManager = new AccessConnectionStringManager(Location, fileName, UserName, Password, Parameters);
            if (databaseType == DatabaseType.Access2007)
            {
                connectionStringManager.DatabaseType = DatabaseType.Access2007;
            }
            connectionStringManager.PathToDatabaseDLLs = PathToDatabaseDLLs;
            return connectionStringManager;
        }

        #endregion
    }
}
