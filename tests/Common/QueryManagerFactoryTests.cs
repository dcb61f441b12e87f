using System;
using System.Data.Odbc;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Core.Databases;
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
    }
}
