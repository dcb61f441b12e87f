using System;
using System.IO;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Common
{
    public class ConnectionStringManagerTests
    {
        [Fact]
        public void SqlServerConnectionStringsPerProvider()
        {
            IConnectionStringManager manager = ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType.SqlServer, "srv", "db", "u", "p", null);

            Assert.Equal(DatabaseType.SqlServer, manager.DatabaseType);
            Assert.Equal("Data Source=srv; Initial Catalog=db;uid=u;pwd=p", manager.GetConnectionString(DataProviderType.SqlServer));
            Assert.Equal("Driver={SQL Server};Server=srv;UID=u;PWD=p;Database=db;", manager.GetConnectionString(DataProviderType.Odbc));
            Assert.Throws<Exception>(() => manager.GetConnectionString(DataProviderType.MySql));
        }

        [Fact]
        public void FileDatabasesConnectThroughTheirFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "zl");
            string csv = Path.Combine(folder, "a.csv");

            Assert.Equal("Driver={Microsoft Text Driver (*.txt; *.csv)};DBQ=" + folder, ConnectionStringManagerFactory.GetConnectionString(DatabaseType.Text, csv, null, null, null, null, DataProviderType.Odbc));
            Assert.Equal("Driver={Microsoft dBASE Driver (*.dbf)};DBQ=" + folder, ConnectionStringManagerFactory.GetConnectionString(DatabaseType.Dbf, Path.Combine(folder, "a.dbf"), null, null, null, null, DataProviderType.Odbc));
            Assert.Equal(Path.Combine(folder, "a.shp"), ConnectionStringManagerFactory.GetConnectionString(DatabaseType.Shapefile, Path.Combine(folder, "a.shp"), null, null, null, null, DataProviderType.ESRI));
            Assert.Throws<Exception>(() => ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType.Excel, folder, null, null, null, null));
        }

        [Fact]
        public void XmlFormKeepsThePasswordEncryptedAndReadsBackEqual()
        {
            ConnectionStringManager manager = new ConnectionStringManager(DatabaseType.SqlServer, "srv", "db", "user", "s3cret!", null);
            XmlSerializer serializer = new XmlSerializer(typeof(ConnectionStringManager));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, manager);
            string xml = writer.ToString();

            ConnectionStringManager read = (ConnectionStringManager)serializer.Deserialize(new StringReader(xml));

            Assert.DoesNotContain("s3cret!", xml);
            Assert.Equal("s3cret!", read.Password);
            Assert.Equal("user", read.UserName);
            Assert.Equal("srv", read.Location);
            Assert.Equal("db", read.DefaultDatabase);
            Assert.Equal(DatabaseType.SqlServer, read.DatabaseType);
            Assert.Equal(manager.GetConnectionString(DataProviderType.SqlServer), read.GetConnectionString(DataProviderType.SqlServer));
        }

        [Fact]
        public void XmlFormOfAManagerWithNoDefaultDatabaseReadsBack()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ConnectionStringManager));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, new ConnectionStringManager(DatabaseType.Sql_Server));

            ConnectionStringManager read = (ConnectionStringManager)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal(string.Empty, read.DefaultDatabase);
            Assert.Equal(DatabaseType.SqlServer, read.DatabaseType);
        }
    }
}
