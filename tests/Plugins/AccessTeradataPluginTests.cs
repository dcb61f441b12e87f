using System;
using System.IO;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Plugins
{
    /// <summary>
    /// Access and Teradata don't run here: these check, through Common's own factories, the text the
    /// plug-ins found in the tests' folder build.
    /// </summary>
    public class AccessTeradataPluginTests
    {
        private static readonly string PluginFolder = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void AccessConnectionStringsForAFileInAFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "maps");

            Assert.Equal("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(folder, "roads.mdb") + ";User ID=admin;Jet OLEDB:Database Password=pw", ConnectionStringManagerFactory.GetConnectionString(PluginFolder, DatabaseType.Access, folder, "roads.mdb", "admin", "pw", null, DataProviderType.OleDb));
            Assert.Equal("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Path.Combine(folder, "roads.accdb"), ConnectionStringManagerFactory.GetConnectionString(PluginFolder, DatabaseType.Access2007, folder, "roads.accdb", null, null, null, DataProviderType.OleDb));
            Assert.Equal("Driver={Microsoft Access Driver (*.mdb, *.accdb)};DBQ=" + Path.Combine(folder, "roads.mdb"), ConnectionStringManagerFactory.GetConnectionString(PluginFolder, DatabaseType.Access, folder, "roads.mdb", null, null, null, DataProviderType.Odbc));
            Assert.Throws<Exception>(() => ConnectionStringManagerFactory.GetConnectionString(PluginFolder, DatabaseType.Access, folder, "roads.mdb", null, null, null, DataProviderType.SqlServer));
        }

        [Fact]
        public void TeradataConnectionStringsSchemaManagerAndTypes()
        {
            Assert.Equal("Data Source=tdsrv;Database=geo;User Id=u;Password=p;", ConnectionStringManagerFactory.GetConnectionString(PluginFolder, DatabaseType.Teradata, "tdsrv", "geo", "u", "p", null, DataProviderType.Teradata));
            Assert.Equal("Driver={Teradata};DBCName=tdsrv;Database=geo;UID=u;PWD=p;", ConnectionStringManagerFactory.GetConnectionString(PluginFolder, DatabaseType.Teradata, "tdsrv", "geo", "u", "p", null, DataProviderType.Odbc));

            ISchemaManager schemaManager = SchemaManagerFactory.GetSchemaManager(PluginFolder, DataProviderType.Teradata, "Data Source=tdsrv;Database=geo;");
            Assert.Equal("Data Source=tdsrv;Database=geo;", schemaManager.ConnectionString);
            Assert.Equal(DatabaseType.Teradata, schemaManager.DatabaseType);

            Assert.Equal("INTEGER", DatabaseTypeConverterManagerFactory.GetTypeAsString(DatabaseType.Teradata, DatabaseSuperDataType.Int32));
            Assert.Equal("VARCHAR", DatabaseTypeConverterManagerFactory.ConvertType(DatabaseType.SqlServer, "nvarchar", DatabaseType.Teradata));
        }
    }
}
