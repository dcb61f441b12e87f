/*
 * Builds the ODBC connection string for the Microsoft Text Driver from the stored Location.
 */
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Utils.Files;

namespace VALREREL.ZenneLor.Common.Databases.Text
{
    public class TextConnectionStringManager : Common.Databases.ConnectionStringManagers.AbstractConnectionStringManager
    {
        #region Constructors

        public TextConnectionStringManager(string location, string defualtDatabase, string userName, string password, string[] parameters)
        {
            Location = location;
            DefaultDatabase = defualtDatabase;
            UserName = userName;
            Password = password;
            Parameters = parameters;
        }

        #endregion

        public override string GetConnectionString(DataProviderType dataProviderType)
        {
            // The provider type is ignored. DBQ gets the folder of Location, because the Text
            // driver treats a directory as the database and its files as tables. User name,
            // password and parameters are not used here.
            return @"Driver={Microsoft Text Driver (*.txt; *.csv)};DBQ=" + FileUtils.GetDirectoryPath(Location);
        }
    }
}
