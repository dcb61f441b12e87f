using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers
{
    /// <summary>
    /// Builds the connection string of one database for each data provider.
    /// </summary>
    public interface IConnectionStringManager
    {
        string DefaultDatabase { get; set; }
        string[] Parameters { get; set; }
        string Password { get; set; }
        string UserName { get; set; }
        string Location { get; set; }
        DatabaseType DatabaseType { get; set; }
        string PathToDatabaseDLLs { get; set; }

        string GetConnectionString(DataProviderType dataProviderType);
    }
}
