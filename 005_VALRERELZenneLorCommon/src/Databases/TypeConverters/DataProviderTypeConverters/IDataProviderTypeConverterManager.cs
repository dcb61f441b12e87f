using System;
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters
{
    /// <summary>
    /// Converts one data provider's types to and from DatabaseSuperDataType and System.Type.
    /// </summary>
    public interface IDataProviderTypeConverterManager
    {
        DataProviderType DataProviderType { get; set; }

        Type GetSystemType(object dbType);
        DatabaseSuperDataType ToSuperType(object dbType);
        object FromDatabaseSuperDataType(DatabaseSuperDataType type);
        Type ToSystemTypeFromDbTypeString(string dbTypeString);
        DatabaseSuperDataType ToSuperTypeFromdbTypeString(string dbTypeString);
    }
}
