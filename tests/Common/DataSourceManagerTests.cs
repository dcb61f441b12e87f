using System;
using System.IO;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.Odbc;
using VALREREL.ZenneLor.Common.Databases.OleDb;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Common
{
    public class DataSourceManagerTests
    {
        [Fact]
        public void ShapefileFolderIsCreatedAndValidated()
        {
            string location = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(location);
            IDataSourceManager manager = new DataSourceManager(AppDomain.CurrentDomain.BaseDirectory, DataProviderType.ESRI, location, null);

            Assert.False(manager.Validate(DatabaseType.Shapefile, "shapes"));
            manager.CreateDatabase(DatabaseType.Shapefile, "shapes");

            Assert.True(Directory.Exists(Path.Combine(location, "shapes")));
            Assert.True(DataSourceManagerFactory.Validate(AppDomain.CurrentDomain.BaseDirectory, DataProviderType.ESRI, location, null, null, null, null, DatabaseType.Shapefile, "shapes"));
            Directory.Delete(location, true);
        }

        /// <summary>
        /// Against the MariaDB that .ci/mariadb-start runs on 127.0.0.1:33061.
        /// </summary>
        [Fact]
        public void ManagersBuiltWithoutAFolderLoadTheirHandlersFromTheApplicationFolder()
        {
            Assert.True(new OdbcDataSourceManager("127.0.0.1:33061", null, "zenne", "zenne", null).Validate(DatabaseType.MySql, "mysql"));
            Assert.False(new OdbcDataSourceManager().Validate(DatabaseType.Access, "none.mdb"));
            Assert.False(new OleDbDataSourceManager(Path.GetTempPath(), null, null, null, null).Validate(DatabaseType.Access, "none.mdb"));
        }

        [Fact]
        public void FactoryRejectsAProviderWithoutManager()
        {
            Assert.Throws<Exception>(() => DataSourceManagerFactory.GetDataSourceManager(DataProviderType.Oracle, "srv", null, null, null, null));
        }
    }
}
