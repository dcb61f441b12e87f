using System;
using VALREREL.ZenneLor.Common.Core.Databases;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Common
{
    public class DatabaseTypesTests
    {
        [Fact]
        public void ExtensionsMapToDatabaseTypesNamesAndProviders()
        {
            Assert.Equal(DatabaseType.Text, DatabaseTypes.FromDatabaseExtension(".csv"));
            Assert.Equal(DatabaseType.Shapefile, DatabaseTypes.FromDatabaseExtension("shp"));
            Assert.Equal(DatabaseType.Access2007, DatabaseTypes.FromDatabaseExtension("accdb"));
            Assert.Equal("DBF", DatabaseTypes.GetDatabaseNameFromDatabaseExtension(" .dbf "));
            Assert.Equal(DataProviderType.ESRI, DataProviderTypes.FromDatabaseExtension(".shp"));
            Assert.Equal(DataProviderType.OleDb, DataProviderTypes.FromDatabaseExtension("mdb"));
        }

        [Fact]
        public void UnknownExtensionThrowsOrGivesUnknown()
        {
            Assert.Throws<Exception>(() => DatabaseTypes.FromDatabaseExtension("xyz"));
            Assert.Equal(DatabaseType.Unknown, DatabaseTypes.FromDatabaseExtension("xyz", false));
            Assert.Equal(DataProviderType.Unknown, DataProviderTypes.FromDatabaseExtension("xyz", false));
        }

        [Fact]
        public void OtherSpellingsAreTheSameMembers()
        {
            Assert.Equal(DatabaseType.SqlServer, DatabaseType.Sql_Server);
            Assert.Equal(DatabaseType.SqlServer, DatabaseType.Sql);
            Assert.Equal(DataProviderType.OleDb, DataProviderType.Ole);
        }
    }
}
