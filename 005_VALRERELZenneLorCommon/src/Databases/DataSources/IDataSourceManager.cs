using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.DataSources
{
    /// <summary>
    /// Creates and validates the databases of one server or folder.
    /// </summary>
    public interface IDataSourceManager
    {
        void CreateDatabase(DatabaseType databaseType, string databaseName);
        bool Validate(DatabaseType databaseType, string databaseName);
    }
}
