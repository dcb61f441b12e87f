using System;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.Odbc;

namespace VALREREL.ZenneLor.Common.Utils.Databases.MySql
{
    /// <summary>
    /// Builds MySQL (and MariaDB) connection strings from Location (the server, optionally
    /// "host:port"), DefaultDatabase, UserName and Password.
    /// </summary>
    public class MySqlConnectionStringManager : AbstractConnectionStringManager
    {
        public MySqlConnectionStringManager()
        {
            DatabaseType = DatabaseType.MySql;
        }

        public MySqlConnectionStringManager(string location, string defaultDatabase, string userName, string password, string[] parameters)
            : base(DatabaseType.MySql, location, defaultDatabase, userName, password, parameters)
        {
        }

        /// <summary>
        /// An empty DefaultDatabase leaves the database out, so the connection reaches the server
        /// alone (as creating a database needs).
        /// </summary>
        public override string GetConnectionString(DataProviderType dataProviderType)
        {
            string server = Location;
            string port = null;
            int colon = (Location ?? "").LastIndexOf(':');
            if (colon > 0)
            {
                server = Location.Substring(0, colon);
                port = Location.Substring(colon + 1);
            }

            string connString;
            switch (dataProviderType)
            {
                case DataProviderType.MySql:
                    connString = "Server=" + server + ";" + (port != null ? "Port=" + port + ";" : "") + (String.IsNullOrEmpty(DefaultDatabase) ? "" : "Database=" + DefaultDatabase + ";") + "Uid=" + UserName + ";Pwd=" + Password + ";";
                    break;
                case DataProviderType.Odbc:
                    connString = "Driver={" + Drivers.MySQL + "};Server=" + server + ";" + (port != null ? "Port=" + port + ";" : "") + "Database=" + DefaultDatabase + ";User=" + UserName + ";Password=" + Password + ";Option=3;";
                    break;
                default:
                    throw new Exception("Unexpected dataProviderType: " + dataProviderType);
            }
            return connString;
        }
    }
}
