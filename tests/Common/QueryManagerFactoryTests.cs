using System;
using System.Data;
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

        /// <summary>
        /// Against the MariaDB that .ci/mariadb-start runs on 127.0.0.1:33061.
        /// </summary>
        [Fact]
        public void ABatchSplitsOnlyAtGoLinesAndAReaderOutlivesTheCall()
        {
            string database = "zl_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Func<string, string> connectionString = name => ConnectionStringManagerFactory.GetConnectionString(AppDomain.CurrentDomain.BaseDirectory, DatabaseType.MySql, "127.0.0.1:33061", name, "zenne", "zenne", null, DataProviderType.MySql);
            using (QueryManager server = new QueryManager(DataProviderType.MySql, DatabaseType.MySql, connectionString(null)))
            {
                server.ExecuteNonQuery(CommandType.Text, "CREATE DATABASE " + database, true);
                try
                {
                    using (QueryManager qm = new QueryManager(DataProviderType.MySql, DatabaseType.MySql, connectionString(database)))
                    {
                        // Only a line holding GO ends a piece, not the letters inside a word.
                        Assert.Equal(2, qm.ExecuteNonQueryBatch(CommandType.Text, "CREATE TABLE goods (category VARCHAR(10))\nGO\nINSERT INTO goods VALUES ('cargo'), ('go')", -1, true));

                        // A reader that the call opened its connection for stays readable.
                        IDataReader reader = qm.ExecuteReader(CommandType.Text, "SELECT category FROM goods ORDER BY category", true);
                        Assert.True(reader.Read());
                        Assert.Equal("cargo", reader.GetString(0));
                        qm.CloseReader();
                        Assert.Equal(ConnectionState.Closed, qm.Connection.State);
                    }
                }
                finally
                {
                    server.ExecuteNonQuery(CommandType.Text, "DROP DATABASE " + database, true);
                }
            }
        }

        /// <summary>
        /// Against the MariaDB that .ci/mariadb-start runs on 127.0.0.1:33061.
        /// </summary>
        [Fact]
        public void ATransactionComesOnAnOpenConnection()
        {
            IDbTransaction transaction = QueryManagerFactory.GetTransaction(DataProviderType.MySql, ConnectionStringManagerFactory.GetConnectionString(AppDomain.CurrentDomain.BaseDirectory, DatabaseType.MySql, "127.0.0.1:33061", null, "zenne", "zenne", null, DataProviderType.MySql));

            Assert.Equal(ConnectionState.Open, transaction.Connection.State);
            transaction.Rollback();
            transaction.Connection.Close();
        }

        [Fact]
        public void TheParametersOfAFailedCallCanGoOnTheNext()
        {
            QueryManager qm = new QueryManager(DataProviderType.SqlServer, DatabaseType.SqlServer, "Data Source=srv; Initial Catalog=db;uid=u;pwd=p");
            qm.CreateParameters(1);
            qm.AddParameters(0, "@id", 7);

            // The connection is not open, so the call fails after the parameters were attached.
            Assert.Throws<Exception>(() => qm.ExecuteScalar(CommandType.Text, "SELECT @id"));
            new SqlCommand().Parameters.Add(qm.Parameters[0]);
        }
    }
}
