using System.Data.Odbc;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Databases.BulkCopys;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;

namespace VALREREL.ZenneLor.Common.Core.Databases.Odbc
{
    /// <summary>
    /// Writes rows with one parameterised INSERT each, as OleDbBulkCopy does, over ODBC.
    /// </summary>
    public class OdbcBulkCopy : OleDb.OleDbBulkCopy
    {
        public OdbcBulkCopy(DatabaseType databaseType, OdbcConnection conn)
        {

            DatabaseType = databaseType;
            Connection = conn;
            // The query manager reads Connection, so Connection must be assigned first.
            QueryManager = new QueryManager(DataProviderType.Odbc, DatabaseType, Connection.ConnectionString);
        }
    }
}
