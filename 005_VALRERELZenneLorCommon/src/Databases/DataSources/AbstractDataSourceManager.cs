/*
 * Base for data source managers. It keeps the settings for reaching a database: provider type,
 * location, default database, user, password, extra parameters and a folder for database
 * libraries. Creating and validating databases is left to subclasses. GetSchemaManager turns the
 * settings into a connection string and then into a schema manager, both through factories that
 * receive the libraries folder.
 */
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Odbc;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.DataSources
{
    public abstract class AbstractDataSourceManager : IDataSourceManager
    {
        private DataProviderType _ProviderType;
        private string _Location;
        private string _UserName;
        private string _Password;
        private string[] _Parameters;
        

        private string _DefaultDatabase;

        /// <summary>
        /// Subclasses decide how a database of the given type and name is created or checked.
        /// </summary>
        public abstract void CreateDatabase(DatabaseType databaseType, string databaseName);
        public abstract bool Validate(DatabaseType databaseType, string databaseName);

        /// <summary>
        /// The initializer runs before any constructor body, so the seven-argument constructor's
        /// assignment overrides it.
        /// </summary>
        public string PathToDatabaseDLLs { get; set; } = System.AppDomain.CurrentDomain.BaseDirectory;

        public string DefaultDatabase
        {
            get { return _DefaultDatabase; }
            set { _DefaultDatabase = value; }
        }

        /// <summary>
        /// The array is stored as given, not copied, so later changes by the caller show through.
        /// </summary>
        public string[] Parameters
        {
            get { return _Parameters; }
            set { _Parameters = value; }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string Location
        {
            get { return _Location; }
            set { _Location = value; }
        }

        public DataProviderType ProviderType
        {
            get { return _ProviderType; }
            set { _ProviderType = value; }
        }

        public AbstractDataSourceManager()
        {

        }
        /// <summary>
        /// Leaves location, credentials and the other settings null until their properties are set.
        /// </summary>
        public AbstractDataSourceManager(DataProviderType providerType)
        {
            this.ProviderType = providerType;
        }

        public AbstractDataSourceManager(DataProviderType providerType, string location, string defaultDatabase, string userName, string password, string[] parameters)
        {
            this.ProviderType = providerType;
            this.Location = location;
            this.DefaultDatabase = defaultDatabase;
            this.UserName = userName;
            this.Password = password;
            this.Parameters = parameters;

        }
        /// <summary>
        /// This is the only constructor that sets PathToDatabaseDLLs; the others leave it at the
        /// application's base folder, as DataSourceManagerFactory does when given no folder.
        /// </summary>
        public AbstractDataSourceManager(string pathToDatabaseDLLs, DataProviderType providerType, string location, string defaultDatabase, string userName, string password, string[] parameters)
        {
            this.ProviderType = providerType;
            this.Location = location;
            this.DefaultDatabase = defaultDatabase;
            this.UserName = userName;
            this.Password = password;
            this.Parameters = parameters;
            this.PathToDatabaseDLLs = pathToDatabaseDLLs;

        }

        /// <summary>
        /// databaseType only chooses the connection string manager; the schema manager is chosen by
        /// ProviderType alone. The stored Parameters are not passed on and null goes in their
        /// place, so they do not reach the connection string on this path.
        /// </summary>
        public ISchemaManager GetSchemaManager(DatabaseType databaseType)
        {
            ConnectionStringManagers.IConnectionStringManager cstrManager = ConnectionStringManagers.ConnectionStringManagerFactory.GetConnectionStringManager(PathToDatabaseDLLs, databaseType, Location, DefaultDatabase, UserName, Password, null);
            string cstr = cstrManager.GetConnectionString(ProviderType);
            return SchemaManagers.SchemaManagerFactory.GetSchemaManager(PathToDatabaseDLLs, ProviderType, cstr);
        }
    }
}
