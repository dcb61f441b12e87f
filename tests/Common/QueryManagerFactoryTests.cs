using System;
using System.Data.Odbc;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Common
{
    public class QueryManagerFactoryTests
    {
        [Fact]
        public void EachProviderGetsItsOwnClientTypes()
        {
            Assert.IsType<SqlConnection>(QueryManagerFactory.GetConnection(DataProviderType.SqlServer));
            Assert.IsType<SqlCommand>(QueryManagerFactory.GetCommand(DataProviderType.SqlServer));
            Assert.IsType<OdbcConnection>(QueryManagerFactory.GetConnection(DataProviderType.ESRI));
            Assert.IsType<OdbcParameter>(QueryManagerFactory.GetParameter(DataProviderType.Odbc));
            Assert.Null(QueryManagerFactory.GetConnection(DataProviderType.Oracle));
            Assert.Throws<Exception>(() => QueryManagerFactory.GetParameter(DataProviderType.Unknown));
        }

        [Fact]
        public void TheCensusStepsAdoConnectionsReachSqlServer()
        {
            string connectionString = ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType.SqlServer, "srv", "Census2010StateFiles", "u", "p", null).GetConnectionString(DataProviderType.Ado);

            Assert.Equal("Data Source=srv; Initial Catalog=Census2010StateFiles;uid=u;pwd=p", connectionString);
            Assert.IsType<SqlConnection>(new QueryManager(DataProviderType.Ado, DatabaseType.SqlServer, connectionString).Connection);
        }
    }
}
