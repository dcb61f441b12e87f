using System;
using System.IO;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Configurations;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using Xunit;

namespace VALREREL.ZenneLor.Tests.CommonDatabases
{
    public class ChooserConfigurationTests
    {
        [Fact]
        public void SavedConfigurationLoadsBackEqualWithCredentialsEncrypted()
        {
            DatabaseServerCredentials credentials = new DatabaseServerCredentials("a key");
            credentials.DatabaseServer = "srv";
            credentials.DatabaseUserName = "user";
            credentials.SetEncryptedPassword("s3cret!");

            DatabaseTableChooserConfiguration configuration = new DatabaseTableChooserConfiguration();
            configuration.SetToDefault();
            configuration.DataProviderType = DataProviderType.SqlServer;
            configuration.DatabaseType = DatabaseType.SqlServer;
            configuration.DatabaseServer = "srv";
            configuration.DatabaseName = "geo";
            configuration.Table = "addresses";
            configuration.StoredDatabasesServerCredentials.Add(credentials);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");

            configuration.SaveToFile(path);
            DatabaseTableChooserConfiguration read = DatabaseTableChooserConfiguration.LoadFromFile(path, false);

            Assert.DoesNotContain("s3cret!", File.ReadAllText(path));
            Assert.Equal(DatabaseType.SqlServer, read.DatabaseType);
            Assert.Equal("srv", read.DatabaseServer);
            Assert.Equal("geo", read.DatabaseName);
            Assert.Equal("addresses", read.Table);
            DatabaseServerCredentials readCredentials = read.StoredDatabasesServerCredentials[0];
            Assert.Equal("user", readCredentials.DatabaseUserName);
            readCredentials.EncryptionBytes = credentials.EncryptionBytes;
            readCredentials.EncryptionIV = credentials.EncryptionIV;
            Assert.Equal("s3cret!", readCredentials.GetDecryptedPassword());
            File.Delete(path);
        }

        [Fact]
        public void StoredCredentialsConnectionStringCarriesTheDecryptedPassword()
        {
            DatabaseServerCredentials credentials = new DatabaseServerCredentials("a key");
            credentials.DatabaseType = DatabaseType.SqlServer;
            credentials.DataProviderType = DataProviderType.SqlServer;
            credentials.DatabaseServer = "srv";
            credentials.DatabaseName = "geo";
            credentials.DatabaseUserName = "user";
            credentials.SetEncryptedPassword("s3cret!");

            Assert.Contains("pwd=s3cret!", credentials.GetConnectionString());
        }

        [Fact]
        public void MissingFileGivesDefaultsOrThrows()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");

            Assert.Equal("", DatabaseTableChooserConfiguration.LoadFromFile(path, true).DatabaseServer);
            Assert.Throws<Exception>(() => DatabaseTableChooserConfiguration.LoadFromFile(path, false));
        }
    }
}
