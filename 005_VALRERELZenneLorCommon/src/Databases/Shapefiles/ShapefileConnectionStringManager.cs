using System;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.Dbf;

namespace VALREREL.ZenneLor.Common.Databases.Shapefiles
{
    /// <summary>
    /// A shapefile's connection string is the path of the .shp file itself (Location), as
    /// ShapefileSchemaManager expects; over ODBC or OleDb it is that of the .dbf beside it.
    /// </summary>
    public class ShapefileConnectionStringManager : AbstractConnectionStringManager
    {
        public ShapefileConnectionStringManager(string location, string defaultDatabase, string userName, string password, string[] parameters)
            : base(DatabaseType.Shapefile, location, defaultDatabase, userName, password, parameters)
        {
        }

        public override string GetConnectionString(DataProviderType dataProviderType)
        {
            if (dataProviderType == DataProviderType.ESRI)
            {
                return Location;
            }
            return new DbfConnectionStringManager(System.IO.Path.ChangeExtension(Location, ".dbf"), DefaultDatabase, UserName, Password, Parameters).GetConnectionString(dataProviderType);
        }
    }
}
