using System;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.Odbc;
using VALREREL.ZenneLor.Common.Utils.Files;

namespace VALREREL.ZenneLor.Common.Databases.Dbf
{
    /// <summary>
    /// Builds dBase connection strings. Location is a .dbf file or its folder; the folder is the
    /// database and each .dbf file in it a table.
    /// </summary>
    public class DbfConnectionStringManager : AbstractConnectionStringManager
    {
        public DbfConnectionStringManager(string location, string defaultDatabase, string userName, string password, string[] parameters)
            : base(DatabaseType.Dbf, location, defaultDatabase, userName, password, parameters)
        {
        }

        public override string GetConnectionString(DataProviderType dataProviderType)
        {
            string directory = FileUtils.GetDirectoryPath(Location);
            switch (dataProviderType)
            {
                case DataProviderType.Odbc:
                    return "Driver={" + Drivers.dBASE + "};DBQ=" + directory;
                case DataProviderType.OleDb:
                    return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + directory + ";Extended Properties=dBASE IV;User ID=Admin;Password=;";
                default:
                    throw new Exception("Unexpected dataProviderType: " + dataProviderType);
            }
        }
    }
}
