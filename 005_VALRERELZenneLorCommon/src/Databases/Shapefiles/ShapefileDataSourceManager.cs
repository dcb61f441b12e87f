using System.IO;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.DataSources;

namespace VALREREL.ZenneLor.Common.Databases.Shapefiles
{
    /// <summary>
    /// Shapefiles live in a folder: Location is that folder's parent, databaseName the folder or a
    /// .shp file in Location.
    /// </summary>
    public class ShapefileDataSourceManager : AbstractDataSourceManager
    {
        public ShapefileDataSourceManager(string pathToDatabaseDLLs, string location, string defaultDatabase, string userName, string password, string[] parameters)
            : base(pathToDatabaseDLLs, DataProviderType.ESRI, location, defaultDatabase, userName, password, parameters)
        {
        }

        public override void CreateDatabase(DatabaseType databaseType, string databaseName)
        {
            Directory.CreateDirectory(Path.Combine(Location, databaseName));
        }

        /// <summary>
        /// Valid when the folder exists, or the .shp file exists beside its .dbf.
        /// </summary>
        public override bool Validate(DatabaseType databaseType, string databaseName)
        {
            string path = Path.Combine(Location, databaseName);
            return Directory.Exists(path) || (File.Exists(path) && File.Exists(Path.ChangeExtension(path, ".dbf")));
        }
    }
}
