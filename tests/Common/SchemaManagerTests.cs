using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Common
{
    public class SchemaManagerTests
    {
        private const string ConnectionString = "Data Source=srv; Initial Catalog=db;uid=u;pwd=p";

        [Fact]
        public void FactoryWithoutAPluginFolderGivesTheSqlServerManager()
        {
            Assert.IsType<SqlServerSchemaManager>(SchemaManagerFactory.GetSchemaManager(DataProviderType.SqlServer, ConnectionString));
        }

        [Fact]
        public void CreateTableTextForATableDefinition()
        {
            TableDefinition table = new TableDefinition(DataProviderType.SqlServer, "Points");
            TableColumn id = new TableColumn("id", DatabaseSuperDataType.Int32);
            id.IsPrimaryKey = true;
            id.AllowDBNull = false;
            table.AddTableColumn(id);
            table.AddTableColumn(new TableColumn("name", DatabaseSuperDataType.NVarChar, null, true, 50));
            table.AddTableColumn(new TableColumn("x", DatabaseSuperDataType.Double));

            string sql = new SchemaManager(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString).BuildCreateTableStatement(table);

            Assert.Equal("CREATE TABLE [Points] ([id] int NOT NULL, [name] nvarchar(50) NULL, [x] float NULL, CONSTRAINT [PK_Points] PRIMARY KEY ([id]))", sql);
        }
    }
}
