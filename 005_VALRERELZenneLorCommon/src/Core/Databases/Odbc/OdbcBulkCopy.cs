using System.Data.Odbc;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Databases.BulkCopys;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;

namespace VALREREL.ZenneLor.Common.Core.Databases.Odbc
{
    public class OdbcBulkCopy : AbstractBulkCopy
    {
        public OdbcBulkCopy(DatabaseType databaseType, OdbcConnection conn)
        {

            DatabaseType = databaseType;
            Connection = conn;
            // The query manager is built for the OleDb provider even though the connection is
            // ODBC; it reads Connection, so Connection must be assigned first.
            QueryManager = new QueryManager(DataProviderType.OleDb, DatabaseType, Connection.ConnectionString);
        }
    }
}
