using System;
using System.Configuration;
using System.Data.SqlClient;

namespace VALREREL.ZenneLor.Common.Databases.SqlServer
{
    /// <summary>
    /// Helpers for reaching SQL Server through SqlClient.
    /// </summary>
    public class SqlServerUtils
    {
        /// <summary>
        /// A new, closed connection for the data source named dsn: the connection string of that
        /// name in the program's configuration file (connectionStrings), or dsn itself when it is
        /// a connection string ("Data Source=...;..."). Multiple active result sets are switched on,
        /// since callers read nested queries over one connection.
        /// </summary>
        public static SqlConnection GetConnection(string dsn)
        {
            if (String.IsNullOrEmpty(dsn))
            {
                throw new ArgumentException("A data source name or connection string is required.", "dsn");
            }

            string connectionString = null;
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[dsn];
            if (settings != null)
            {
                connectionString = settings.ConnectionString;
            }
            else if (dsn.IndexOf('=') >= 0)
            {
                connectionString = dsn;
            }
            else
            {
                throw new ArgumentException("No connection string named '" + dsn + "' in the configuration file.", "dsn");
            }

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            builder.MultipleActiveResultSets = true;

            return new SqlConnection(builder.ConnectionString);
        }
    }
}
