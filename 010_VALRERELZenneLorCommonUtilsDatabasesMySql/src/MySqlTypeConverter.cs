using System;
using MySql.Data.MySqlClient;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.Common.Utils.Databases.MySql
{
    /// <summary>
    /// MySQL's types both as the data provider gives them (MySqlDbType, or a column type's name
    /// such as "varchar(50)") and as DDL names them. Most MySqlDbType members have a
    /// DatabaseSuperDataType of the same name; the others are mapped here.
    /// </summary>
    public class MySqlTypeConverter : AbstractDatabaseDataProviderTypeConverterManager
    {
        public MySqlTypeConverter()
            : base(DataProviderType.MySql)
        {
            DatabaseType = DatabaseType.MySql;
        }

        #region Data provider types

        public override Type GetSystemType(object dbType)
        {
            return DatabaseDataTypes.DatabaseSuperDataTypeAsSystemType(ToSuperType(dbType));
        }

        public override DatabaseSuperDataType ToSuperType(object dbType)
        {
            if (dbType is string)
            {
                return ToSuperTypeFromdbTypeString((string)dbType);
            }

            MySqlDbType mySqlDbType = (MySqlDbType)dbType;
            switch (mySqlDbType)
            {
                case MySqlDbType.Byte: return DatabaseSuperDataType.TinyInt;
                case MySqlDbType.Float: return DatabaseSuperDataType.Single;
                case MySqlDbType.JSON:
                case MySqlDbType.MediumText: return DatabaseSuperDataType.LongText;
                case MySqlDbType.Enum: return DatabaseSuperDataType.VarChar;
                case MySqlDbType.LongBlob: return DatabaseSuperDataType.LongVarBinary;
                case MySqlDbType.UInt32: return DatabaseSuperDataType.UnsignedInt;
                case MySqlDbType.UInt64: return DatabaseSuperDataType.UnsignedBigInt;
                case MySqlDbType.Guid: return DatabaseSuperDataType.Guid;
                default: return (DatabaseSuperDataType)Enum.Parse(typeof(DatabaseSuperDataType), mySqlDbType.ToString(), true);
            }
        }

        /// <summary>
        /// The MySqlDbType a column of the super type is read and written as.
        /// </summary>
        public override object FromDatabaseSuperDataType(DatabaseSuperDataType type)
        {
            return MySqlDbTypeOf(GetTypeAsString(type));
        }

        public override Type ToSystemTypeFromDbTypeString(string dbTypeString)
        {
            return DatabaseDataTypes.DatabaseSuperDataTypeAsSystemType(ToSuperTypeFromdbTypeString(dbTypeString));
        }

        /// <summary>
        /// A column type as INFORMATION_SCHEMA.COLUMNS gives it ("int(11)", "varchar(50)",
        /// "tinyint(1)", "bigint unsigned", ...).
        /// </summary>
        public override DatabaseSuperDataType ToSuperTypeFromdbTypeString(string dbTypeString)
        {
            string text = dbTypeString.Trim().ToLowerInvariant();
            if (text == "tinyint(1)" || text == "bool" || text == "boolean")
            {
                return DatabaseSuperDataType.Boolean;
            }
            bool unsigned = text.Contains("unsigned");
            int bracket = text.IndexOfAny(new char[] { '(', ' ' });
            string name = bracket >= 0 ? text.Substring(0, bracket) : text;

            switch (name)
            {
                case "tinyint": return unsigned ? DatabaseSuperDataType.UByte : DatabaseSuperDataType.TinyInt;
                case "smallint": return unsigned ? DatabaseSuperDataType.UInt16 : DatabaseSuperDataType.Int16;
                case "mediumint": return unsigned ? DatabaseSuperDataType.UInt24 : DatabaseSuperDataType.Int24;
                case "int":
                case "integer": return unsigned ? DatabaseSuperDataType.UInt32 : DatabaseSuperDataType.Int32;
                case "bigint": return unsigned ? DatabaseSuperDataType.UInt64 : DatabaseSuperDataType.Int64;
                case "float": return DatabaseSuperDataType.Single;
                case "double":
                case "real": return DatabaseSuperDataType.Double;
                case "decimal":
                case "numeric": return DatabaseSuperDataType.Decimal;
                case "bit": return DatabaseSuperDataType.Bit;
                case "date": return DatabaseSuperDataType.Date;
                case "time": return DatabaseSuperDataType.Time;
                case "datetime": return DatabaseSuperDataType.DateTime;
                case "timestamp": return DatabaseSuperDataType.Timestamp;
                case "year": return DatabaseSuperDataType.Year;
                case "char": return DatabaseSuperDataType.Char;
                case "varchar":
                case "enum": return DatabaseSuperDataType.VarChar;
                case "set": return DatabaseSuperDataType.Set;
                case "tinytext": return DatabaseSuperDataType.TinyText;
                case "text": return DatabaseSuperDataType.Text;
                case "mediumtext":
                case "longtext":
                case "json": return DatabaseSuperDataType.LongText;
                case "binary": return DatabaseSuperDataType.Binary;
                case "varbinary": return DatabaseSuperDataType.VarBinary;
                case "tinyblob": return DatabaseSuperDataType.TinyBlob;
                case "blob": return DatabaseSuperDataType.Blob;
                case "mediumblob": return DatabaseSuperDataType.MediumBlob;
                case "longblob": return DatabaseSuperDataType.LongVarBinary;
                case "geometry": return DatabaseSuperDataType.Geometry;
                default: throw new Exception("Unexpected MySQL type: " + dbTypeString);
            }
        }

        #endregion

        #region Database types

        /// <summary>
        /// Takes a DatabaseSuperDataType, a MySqlDbType or a MySQL type name, and returns the type
        /// name the output database uses for it.
        /// </summary>
        public override object ConvertType(object dbType, DatabaseType databaseType)
        {
            DatabaseSuperDataType superType = dbType is DatabaseSuperDataType ? (DatabaseSuperDataType)dbType : ToSuperType(dbType);
            return VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters.DatabaseTypeConverterManagerFactory.GetTypeAsString(databaseType, superType);
        }

        /// <summary>
        /// The bare MySQL column type; the length and precision come from GetDefaultLength and
        /// GetDefaultPrecision.
        /// </summary>
        public override string GetTypeAsString(DatabaseSuperDataType type)
        {
            switch (type)
            {
                case DatabaseSuperDataType.Boolean:
                case DatabaseSuperDataType.Bit: return "TINYINT(1)";
                case DatabaseSuperDataType.UByte: return "TINYINT UNSIGNED";
                case DatabaseSuperDataType.UInt16:
                case DatabaseSuperDataType.UnsignedSmallInt: return "SMALLINT UNSIGNED";
                case DatabaseSuperDataType.UInt24: return "MEDIUMINT UNSIGNED";
                case DatabaseSuperDataType.UInt32:
                case DatabaseSuperDataType.UnsignedInt: return "INT UNSIGNED";
                case DatabaseSuperDataType.UInt64:
                case DatabaseSuperDataType.UnsignedBigInt: return "BIGINT UNSIGNED";
                case DatabaseSuperDataType.Int24: return "MEDIUMINT";
                case DatabaseSuperDataType.Char:
                case DatabaseSuperDataType.NChar:
                case DatabaseSuperDataType.WChar: return "CHAR";
                case DatabaseSuperDataType.TinyText: return "TINYTEXT";
                case DatabaseSuperDataType.Text:
                case DatabaseSuperDataType.NText: return "TEXT";
                case DatabaseSuperDataType.LongText:
                case DatabaseSuperDataType.LongVarChar:
                case DatabaseSuperDataType.LongVarWChar:
                case DatabaseSuperDataType.Xml: return "LONGTEXT";
                case DatabaseSuperDataType.Set: return "SET";
                case DatabaseSuperDataType.Year: return "YEAR";
                case DatabaseSuperDataType.Date:
                case DatabaseSuperDataType.DBDate:
                case DatabaseSuperDataType.Newdate: return "DATE";
                case DatabaseSuperDataType.Timestamp:
                case DatabaseSuperDataType.DBTimeStamp: return "TIMESTAMP";
                case DatabaseSuperDataType.TinyBlob: return "TINYBLOB";
                case DatabaseSuperDataType.Blob: return "BLOB";
                case DatabaseSuperDataType.MediumBlob: return "MEDIUMBLOB";
                case DatabaseSuperDataType.Image:
                case DatabaseSuperDataType.LongBinary:
                case DatabaseSuperDataType.LongVarBinary: return "LONGBLOB";
                case DatabaseSuperDataType.Binary: return "BINARY";
                case DatabaseSuperDataType.Geometry:
                case DatabaseSuperDataType.Geography: return "GEOMETRY";
                case DatabaseSuperDataType.Guid:
                case DatabaseSuperDataType.UniqueIdentifier: return "CHAR(36)";
            }

            Type systemType = DatabaseDataTypes.DatabaseSuperDataTypeAsSystemType(type);
            if (systemType == typeof(bool)) return "TINYINT(1)";
            if (systemType == typeof(byte)) return "TINYINT UNSIGNED";
            if (systemType == typeof(sbyte)) return "TINYINT";
            if (systemType == typeof(short)) return "SMALLINT";
            if (systemType == typeof(int)) return "INT";
            if (systemType == typeof(long)) return "BIGINT";
            if (systemType == typeof(float)) return "FLOAT";
            if (systemType == typeof(double)) return "DOUBLE";
            if (systemType == typeof(decimal)) return "DECIMAL";
            if (systemType == typeof(DateTime) || systemType == typeof(DateTimeOffset)) return "DATETIME";
            if (systemType == typeof(TimeSpan)) return "TIME";
            if (systemType == typeof(byte[])) return "VARBINARY";
            return "VARCHAR";
        }

        /// <summary>
        /// 255 for VARCHAR, VARBINARY, CHAR and BINARY, 18 for DECIMAL, 0 for types without a
        /// length.
        /// </summary>
        public override int GetDefaultLength(DatabaseSuperDataType type)
        {
            switch (GetTypeAsString(type))
            {
                case "VARCHAR":
                case "VARBINARY":
                case "CHAR":
                case "BINARY": return 255;
                case "DECIMAL": return 18;
                default: return 0;
            }
        }

        /// <summary>
        /// The digits after the decimal point: 6 for DECIMAL, 0 for the rest.
        /// </summary>
        public override int GetDefaultPrecision(DatabaseSuperDataType type)
        {
            return GetTypeAsString(type) == "DECIMAL" ? 6 : 0;
        }

        #endregion

        private static MySqlDbType MySqlDbTypeOf(string typeText)
        {
            switch (typeText)
            {
                case "TINYINT(1)": return MySqlDbType.Bit;
                case "TINYINT UNSIGNED": return MySqlDbType.UByte;
                case "TINYINT": return MySqlDbType.Byte;
                case "SMALLINT UNSIGNED": return MySqlDbType.UInt16;
                case "MEDIUMINT UNSIGNED": return MySqlDbType.UInt24;
                case "INT UNSIGNED": return MySqlDbType.UInt32;
                case "BIGINT UNSIGNED": return MySqlDbType.UInt64;
                case "SMALLINT": return MySqlDbType.Int16;
                case "MEDIUMINT": return MySqlDbType.Int24;
                case "INT": return MySqlDbType.Int32;
                case "BIGINT": return MySqlDbType.Int64;
                case "CHAR(36)": return MySqlDbType.Guid;
                case "CHAR": return MySqlDbType.String;
                case "LONGTEXT": return MySqlDbType.LongText;
                case "LONGBLOB": return MySqlDbType.LongBlob;
                default: return (MySqlDbType)Enum.Parse(typeof(MySqlDbType), typeText, true);
            }
        }
    }
}
