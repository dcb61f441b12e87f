using System;
using System.Data;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Common
{
    public class TypeConverterTests
    {
        [Fact]
        public void ProviderTypesRoundTripThroughTheSuperType()
        {
            Assert.Equal(DatabaseSuperDataType.Int32, DataProviderTypeConverterManagerFactory.ToSuperType(DataProviderType.DataTable, typeof(int)));
            Assert.Equal(SqlDbType.NVarChar, DataProviderTypeConverterManagerFactory.FromDatabaseSuperDataType(DataProviderType.SqlServer, DatabaseSuperDataType.NVarChar));
            Assert.Equal(DatabaseSuperDataType.NVarChar, DataProviderTypeConverterManagerFactory.ToSuperType(DataProviderType.SqlServer, SqlDbType.NVarChar));
            Assert.Equal(DatabaseSuperDataType.DateTime, DataProviderTypeConverterManagerFactory.ToSuperTypeFromdbTypeString(DataProviderType.SqlServer, "datetime"));
            Assert.Equal(typeof(string), DataProviderTypeConverterManagerFactory.GetSystemType(DataProviderType.SqlServer, SqlDbType.VarChar));
            Assert.Equal(DatabaseSuperDataType.Double, DatabaseDataTypes.FromSystemType(typeof(double?)));
        }

        [Fact]
        public void EachDatabaseNamesItsColumnTypes()
        {
            Assert.Equal("nvarchar", DatabaseTypeConverterManagerFactory.GetTypeAsString(DatabaseType.SqlServer, DatabaseSuperDataType.NVarChar));
            Assert.Equal("C", DatabaseTypeConverterManagerFactory.GetTypeAsString(DatabaseType.Dbf, DatabaseSuperDataType.VarChar));
            Assert.Equal(254, DatabaseTypeConverterManagerFactory.GetDefaultLength(DatabaseType.Dbf, DatabaseSuperDataType.VarChar));
            Assert.Equal("LONG", DatabaseTypeConverterManagerFactory.GetTypeAsString(DatabaseType.Access, DatabaseSuperDataType.Int32));
            Assert.Equal("MEMO", DatabaseTypeConverterManagerFactory.GetTypeAsString(DatabaseType.Text, DatabaseSuperDataType.Text));
            Assert.Equal("int", DatabaseTypeConverterManagerFactory.ConvertType(DatabaseType.Dbf, "N(9,0)", DatabaseType.SqlServer));
            Assert.Throws<Exception>(() => DatabaseTypeConverterManagerFactory.GetTypeAsString(DatabaseType.Oracle, DatabaseSuperDataType.Int32));
        }
    }
}
