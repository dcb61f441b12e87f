using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers
{
    public abstract class AbstractConnectionStringManager : IConnectionStringManager
    {
        public string DefaultDatabase { get; set; }
        public string[] Parameters { get; set; }
        public string Password { get; set; }
        public string UserName { get; set; }
        public string Location { get; set; }
        public DatabaseType DatabaseType { get; set; }
        public string PathToDatabaseDLLs { get; set; }

        public AbstractConnectionStringManager()
        {
        }

        public AbstractConnectionStringManager(DatabaseType databaseType, string location, string defaultDatabase, string userName, string password, string[] parameters)
        {
            DatabaseType = databaseType;
            Location = location;
            DefaultDatabase = defaultDatabase;
            UserName = userName;
            Password = password;
            Parameters = parameters;
        }

        public abstract string GetConnectionString(DataProviderType dataProviderType);
    }
}
