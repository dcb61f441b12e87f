using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Plugins
{
    /// <summary>
    /// Through Common's own factories against the MariaDB that .ci/mariadb-start runs on
    /// 127.0.0.1:33061; the plug-in is found in the tests' folder, as in the program's.
    /// </summary>
    public class MySqlPluginTests
    {
        private const string Server = "127.0.0.1:33061";
        private static readonly string PluginFolder = AppDomain.CurrentDomain.BaseDirectory;

        private static string ConnectionString(string database)
        {
            return ConnectionStringManagerFactory.GetConnectionString(PluginFolder, DatabaseType.MySql, Server, database, "zenne", "zenne", null, DataProviderType.MySql);
        }

        [Fact]
        public void ConnectionStringNamesServerPortDatabaseAndUser()
        {
            Assert.Equal("Server=127.0.0.1;Port=33061;Database=geo;Uid=zenne;Pwd=zenne;", ConnectionString("geo"));
        }

        [Fact]
        public void TheChooserExampleFindsThePluginBesideItself()
        {
            DirectoryInfo testsFolder = new DirectoryInfo(PluginFolder);
            string configuration = testsFolder.Parent.Name;
            string exampleFolder = Path.Combine(testsFolder.Parent.Parent.Parent.Parent.FullName, "examples", "ChooserPanels", "bin", configuration, testsFolder.Name);

            string connectionString = ConnectionStringManagerFactory.GetConnectionString(exampleFolder, DatabaseType.MySql, Server, "information_schema", "zenne", "zenne", null, DataProviderType.MySql);

            Assert.NotEmpty(SchemaManagerFactory.GetSchemaManager(exampleFolder, DataProviderType.MySql, connectionString).GetDatabases());
        }

        [Fact]
        public void DatabaseTableAndColumnsAreCreatedAndListed()
        {
            string database = "zl_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.False(DataSourceManagerFactory.Validate(PluginFolder, DataProviderType.MySql, Server, "", "zenne", "zenne", null, DatabaseType.MySql, database));
            DataSourceManagerFactory.CreateDatabase(PluginFolder, DataProviderType.MySql, Server, "", "zenne", "zenne", null, DatabaseType.MySql, database);
            try
            {
                Assert.True(DataSourceManagerFactory.Validate(PluginFolder, DataProviderType.MySql, Server, "", "zenne", "zenne", null, DatabaseType.MySql, database));

                TableDefinition points = new TableDefinition(DataProviderType.MySql, "points");
                TableColumn id = new TableColumn("id", DatabaseSuperDataType.Int32, null, false, -1);
                id.IsPrimaryKey = true;
                points.AddTableColumn(id);
                points.AddTableColumn(new TableColumn("street", DatabaseSuperDataType.VarChar, null, true, 80));
                SchemaManagerFactory.AddTableToDatabase(DataProviderType.MySql, ConnectionString(database), points);

                SchemaManager schemaManager = new SchemaManager(DataProviderType.MySql, DatabaseType.MySql, ConnectionString(database));
                schemaManager.AddColumnsToTable("points", new List<string> { "street", "x" }, new List<DatabaseSuperDataType> { DatabaseSuperDataType.Text, DatabaseSuperDataType.Double }, true);

                Assert.Contains(database, schemaManager.GetDatabases());
                Assert.Equal(new[] { "points" }, schemaManager.GetTables());
                TableColumn[] columns = schemaManager.GetColumns("points");
                Assert.Equal(new[] { "id", "street", "street_1", "x" }, columns.Select(c => c.Name));
                Assert.Equal(new[] { DatabaseSuperDataType.Int32, DatabaseSuperDataType.VarChar, DatabaseSuperDataType.Text, DatabaseSuperDataType.Double }, columns.Select(c => c.DatabaseSuperDataType).ToArray());
                Assert.True(columns[0].IsPrimaryKey);
                Assert.Equal(80, columns[1].MaxLength);
                Assert.True(schemaManager.TableClusteredIndexExists("points"));
            }
            finally
            {
                schemaManager_Drop(database);
            }
        }

        private static void schemaManager_Drop(string database)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString(null)))
            {
                connection.Open();
                new MySqlCommand("DROP DATABASE `" + database + "`", connection).ExecuteNonQuery();
            }
        }

        [Fact]
        public void TypesRoundTripThroughTheSuperType()
        {
            Assert.Equal(DatabaseSuperDataType.VarChar, DataProviderTypeConverterManagerFactory.ToSuperType(DataProviderType.MySql, MySqlDbType.VarChar));
            Assert.Equal(MySqlDbType.Int64, DataProviderTypeConverterManagerFactory.FromDatabaseSuperDataType(DataProviderType.MySql, DatabaseSuperDataType.Int64));
            Assert.Equal(typeof(bool), DataProviderTypeConverterManagerFactory.ToSystemTypeFromDbTypeString(DataProviderType.MySql, "tinyint(1)"));
            Assert.Equal("INT", DatabaseTypeConverterManagerFactory.GetTypeAsString(DatabaseType.MySql, DatabaseSuperDataType.Int32));
            Assert.Equal("DOUBLE", DatabaseTypeConverterManagerFactory.ConvertType(DatabaseType.SqlServer, "float", DatabaseType.MySql));
            Assert.Equal("varchar", DatabaseTypeConverterManagerFactory.ConvertType(DatabaseType.MySql, MySqlDbType.VarChar, DatabaseType.SqlServer));
        }
    }
}
