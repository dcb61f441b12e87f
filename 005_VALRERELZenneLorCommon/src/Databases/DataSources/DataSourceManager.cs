using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.DataSources
{
    /// <summary>
    /// Facade over DataSourceManagerFactory: each call asks the factory for the manager of the
    /// current provider and settings and runs one operation on it.
    /// </summary>
    public class DataSourceManager : AbstractDataSourceManager
    {
        public DataSourceManager(string pathToDatabaseDLLs, DataProviderType providerType, string location, string defaultDatabase)
            : this(pathToDatabaseDLLs, providerType, location, defaultDatabase, null, null, null)
        {
        }

        public DataSourceManager(string pathToDatabaseDLLs, DataProviderType providerType, string location, string defaultDatabase, string userName, string password)
            : this(pathToDatabaseDLLs, providerType, location, defaultDatabase, userName, password, null)
        {
        }

        public DataSourceManager(string pathToDatabaseDLLs, DataProviderType providerType, string location, string defaultDatabase, string userName, string password, string[] parameters)
            : base(pathToDatabaseDLLs, providerType, location, defaultDatabase, userName, password, parameters)
        {
        }

        public override void CreateDatabase(DatabaseType databaseType, string databaseName)
        {
            DataSourceManagerFactory.CreateDatabase(PathToDatabaseDLLs, ProviderType, Location, DefaultDatabase, UserName, Password, Parameters, databaseType, databaseName);
        }

        public override bool Validate(DatabaseType databaseType, string databaseName)
        {
            return DataSourceManagerFactory.Validate(PathToDatabaseDLLs, ProviderType, Location, DefaultDatabase, UserName, Password, Parameters, databaseType, databaseName);
        }
    }
}
