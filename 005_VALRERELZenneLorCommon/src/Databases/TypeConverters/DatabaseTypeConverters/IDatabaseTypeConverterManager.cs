using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters
{
    /// <summary>
    /// Names one database's column types: the DDL text of a DatabaseSuperDataType, its default
    /// length and precision, and the conversion of a type to another database's.
    /// </summary>
    public interface IDatabaseTypeConverterManager
    {
        DatabaseType DatabaseType { get; set; }

        object ConvertType(object dbType, DatabaseType outputDatabaseType);
        string GetTypeAsString(DatabaseSuperDataType type);
        int GetDefaultLength(DatabaseSuperDataType type);
        int GetDefaultPrecision(DatabaseSuperDataType type);
    }
}
