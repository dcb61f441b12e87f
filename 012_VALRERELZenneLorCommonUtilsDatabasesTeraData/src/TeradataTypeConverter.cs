using System;
using System.Data;
using System.Text.RegularExpressions;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;

namespace VALREREL.ZenneLor.Common.Utils.Databases.TeraData
{
    /// <summary>
    /// Maps between Teradata types, DatabaseSuperDataType and .NET types. A Teradata type is given
    /// as its DDL name ("VARCHAR(20) CHARACTER SET UNICODE", "INTEGER", "TIMESTAMP(6)"), as the
    /// two-letter code DBC.ColumnsV.ColumnType holds ("CV", "I ", "TS"), or as a boxed DbType,
    /// the provider-neutral parameter type the Teradata provider takes (its TdType is not
    /// referenced here). GetTypeAsString gives the bare DDL name ("VARCHAR", not
    /// "VARCHAR(255)"); GetDefaultLength gives what goes in its brackets (characters or bytes, or
    /// all the digits of a DECIMAL) and GetDefaultPrecision the digits after the decimal point (a
    /// DECIMAL's scale, a TIME's or TIMESTAMP's fractional seconds).
    /// </summary>
    public class TeradataTypeConverter : AbstractDatabaseDataProviderTypeConverterManager
    {
        #region Constants

        private static readonly Regex Parenthesized = new Regex(@"\([^)]*\)", RegexOptions.Compiled);
        private static readonly Regex Blanks = new Regex(@"\s+", RegexOptions.Compiled);

        #endregion

        #region Constructors

        public TeradataTypeConverter()
            : base(DataProviderType.Teradata)
        {
            DatabaseType = DatabaseType.Teradata;
        }

        #endregion

        #region IDataProviderTypeConverter Members

        /// <summary>
        /// The .NET type the Teradata provider reads values of the type as; dbType is a Teradata
        /// type name or code, a boxed DbType or a DatabaseSuperDataType.
        /// </summary>
        public override Type GetSystemType(object dbType)
        {
            if (dbType == null)
            {
                throw new ArgumentNullException("dbType");
            }
            if (dbType is string)
            {
                return ToSystemTypeFromDbTypeString((string)dbType);
            }
            if (dbType is DbType)
            {
                return DbTypeAsSystemType((DbType)dbType);
            }
            if (dbType is DatabaseSuperDataType)
            {
                return DatabaseDataTypes.DatabaseSuperDataTypeAsSystemType((DatabaseSuperDataType)dbType);
            }
            throw new Exception("Unexpected dbType: " + dbType + " (" + dbType.GetType() + ")");
        }

        /// <summary>
        /// The super type of a Teradata type name or code, a boxed DbType, or a
        /// DatabaseSuperDataType (returned as it is).
        /// </summary>
        public override DatabaseSuperDataType ToSuperType(object dbType)
        {
            if (dbType == null)
            {
                throw new ArgumentNullException("dbType");
            }
            if (dbType is string)
            {
                return ToSuperTypeFromdbTypeString((string)dbType);
            }
            if (dbType is DbType)
            {
                return DbTypeAsSuperType((DbType)dbType);
            }
            if (dbType is DatabaseSuperDataType)
            {
                return (DatabaseSuperDataType)dbType;
            }
            throw new Exception("Unexpected dbType: " + dbType + " (" + dbType.GetType() + ")");
        }

        /// <summary>
        /// The boxed DbType a parameter of the super type takes. Many-to-one: Unicode text gives
        /// String and other text AnsiString, every binary Binary, every floating type Double.
        /// </summary>
        public override object FromDatabaseSuperDataType(DatabaseSuperDataType type)
        {
            DbType dbType;

            switch (type)
            {
                case DatabaseSuperDataType.BigInt:
                case DatabaseSuperDataType.Int64:
                case DatabaseSuperDataType.UInt32:
                case DatabaseSuperDataType.UnsignedInt:
                    dbType = DbType.Int64;
                    break;
                case DatabaseSuperDataType.Binary:
                case DatabaseSuperDataType.Blob:
                case DatabaseSuperDataType.Image:
                case DatabaseSuperDataType.LongBinary:
                case DatabaseSuperDataType.LongVarBinary:
                case DatabaseSuperDataType.MediumBlob:
                case DatabaseSuperDataType.Timestamp:
                case DatabaseSuperDataType.TinyBlob:
                case DatabaseSuperDataType.VarBinary:
                    dbType = DbType.Binary;
                    break;
                // Teradata has no boolean column; a BYTEINT holds 0 or 1.
                case DatabaseSuperDataType.Bit:
                case DatabaseSuperDataType.Boolean:
                    dbType = DbType.SByte;
                    break;
                case DatabaseSuperDataType.Char:
                case DatabaseSuperDataType.Guid:
                case DatabaseSuperDataType.UniqueIdentifier:
                    dbType = DbType.AnsiStringFixedLength;
                    break;
                case DatabaseSuperDataType.NChar:
                case DatabaseSuperDataType.WChar:
                    dbType = DbType.StringFixedLength;
                    break;
                case DatabaseSuperDataType.LongText:
                case DatabaseSuperDataType.LongVarChar:
                case DatabaseSuperDataType.Set:
                case DatabaseSuperDataType.Text:
                case DatabaseSuperDataType.TinyText:
                case DatabaseSuperDataType.VarChar:
                case DatabaseSuperDataType.VarString:
                    dbType = DbType.AnsiString;
                    break;
                case DatabaseSuperDataType.BSTR:
                case DatabaseSuperDataType.LongVarWChar:
                case DatabaseSuperDataType.NText:
                case DatabaseSuperDataType.NVarChar:
                case DatabaseSuperDataType.String:
                case DatabaseSuperDataType.VarWChar:
                    dbType = DbType.String;
                    break;
                case DatabaseSuperDataType.Currency:
                case DatabaseSuperDataType.Decimal:
                case DatabaseSuperDataType.Money:
                case DatabaseSuperDataType.NewDecimal:
                case DatabaseSuperDataType.Numeric:
                case DatabaseSuperDataType.SmallMoney:
                case DatabaseSuperDataType.UInt64:
                case DatabaseSuperDataType.UnsignedBigInt:
                case DatabaseSuperDataType.VarNumeric:
                    dbType = DbType.Decimal;
                    break;
                case DatabaseSuperDataType.Date:
                case DatabaseSuperDataType.DBDate:
                case DatabaseSuperDataType.Newdate:
                    dbType = DbType.Date;
                    break;
                case DatabaseSuperDataType.DateTime:
                case DatabaseSuperDataType.DBTimeStamp:
                case DatabaseSuperDataType.Filetime:
                case DatabaseSuperDataType.SmallDateTime:
                    dbType = DbType.DateTime;
                    break;
                case DatabaseSuperDataType.DateTime2:
                    dbType = DbType.DateTime2;
                    break;
                case DatabaseSuperDataType.DateTimeOffset:
                    dbType = DbType.DateTimeOffset;
                    break;
                case DatabaseSuperDataType.DBTime:
                case DatabaseSuperDataType.Time:
                    dbType = DbType.Time;
                    break;
                case DatabaseSuperDataType.Double:
                case DatabaseSuperDataType.Float:
                case DatabaseSuperDataType.Real:
                case DatabaseSuperDataType.Single:
                    dbType = DbType.Double;
                    break;
                case DatabaseSuperDataType.Int16:
                case DatabaseSuperDataType.Short:
                case DatabaseSuperDataType.SmallInt:
                case DatabaseSuperDataType.TinyInt:
                case DatabaseSuperDataType.UByte:
                case DatabaseSuperDataType.UnsignedTinyInt:
                    dbType = DbType.Int16;
                    break;
                case DatabaseSuperDataType.Counter:
                case DatabaseSuperDataType.Error:
                case DatabaseSuperDataType.Int24:
                case DatabaseSuperDataType.Int32:
                case DatabaseSuperDataType.Long:
                case DatabaseSuperDataType.UInt16:
                case DatabaseSuperDataType.UInt24:
                case DatabaseSuperDataType.UnsignedSmallInt:
                case DatabaseSuperDataType.Year:
                    dbType = DbType.Int32;
                    break;
                case DatabaseSuperDataType.Xml:
                    dbType = DbType.Xml;
                    break;
                // Geometries travel as their well-known text.
                case DatabaseSuperDataType.Geography:
                case DatabaseSuperDataType.Geometry:
                    dbType = DbType.String;
                    break;
                case DatabaseSuperDataType.Empty:
                case DatabaseSuperDataType.IDispatch:
                case DatabaseSuperDataType.IUnknown:
                case DatabaseSuperDataType.PropVariant:
                case DatabaseSuperDataType.Structured:
                case DatabaseSuperDataType.Udt:
                case DatabaseSuperDataType.Variant:
                    dbType = DbType.Object;
                    break;
                default:
                    throw new Exception("Unexpected or unimplemented DatabaseSuperDataType: " + type);
            }

            return dbType;
        }

        /// <summary>
        /// The .NET type for a Teradata type name or code; see ToSuperTypeFromdbTypeString. A
        /// BYTEINT is read as sbyte and an ST_GEOMETRY as its text.
        /// </summary>
        public override Type ToSystemTypeFromDbTypeString(string dbTypeString)
        {
            DatabaseSuperDataType superType = ToSuperTypeFromdbTypeString(dbTypeString);
            string name = NormalizeTypeName(dbTypeString);
            if (name.Split(' ')[0] == "BYTEINT" || name == "I1")
            {
                return typeof(SByte);
            }
            if (superType == DatabaseSuperDataType.Geometry)
            {
                return typeof(String);
            }
            return DatabaseDataTypes.DatabaseSuperDataTypeAsSystemType(superType);
        }

        /// <summary>
        /// Reads a Teradata type as DDL or HELP COLUMN give it, or as a DBC.ColumnsV ColumnType
        /// code. Case, sizes and attributes (NOT CASESPECIFIC, FORMAT ...) are ignored; CHARACTER
        /// SET UNICODE (or GRAPHIC) makes a character type the national one, so
        /// "VARCHAR(50) CHARACTER SET UNICODE" gives NVarChar.
        /// </summary>
        public override DatabaseSuperDataType ToSuperTypeFromdbTypeString(string dbTypeString)
        {
            if (dbTypeString == null)
            {
                throw new ArgumentNullException("dbTypeString");
            }

            string name = NormalizeTypeName(dbTypeString);
            DatabaseSuperDataType superType;
            if (name.Length <= 2 && FromColumnTypeCode(name, out superType))
            {
                return superType;
            }

            bool unicode = name.Contains("CHARACTER SET UNICODE") || name.Contains("CHARACTER SET GRAPHIC");

            if (StartsWithWords(name, "INTERVAL"))
            {
                // Day-to-second intervals are spans of time; year-month ones have no .NET type
                // and are read as their text.
                return name.Contains("YEAR") || name.Contains("MONTH") ? DatabaseSuperDataType.VarChar : DatabaseSuperDataType.Time;
            }
            if (StartsWithWords(name, "PERIOD"))
            {
                return DatabaseSuperDataType.VarChar;
            }
            if (StartsWithWords(name, "TIMESTAMP"))
            {
                return name.Contains("WITH TIME ZONE") ? DatabaseSuperDataType.DateTimeOffset : DatabaseSuperDataType.DateTime2;
            }
            if (StartsWithWords(name, "TIME"))
            {
                return DatabaseSuperDataType.Time;
            }
            if (StartsWithWords(name, "CHARACTER LARGE OBJECT") || StartsWithWords(name, "CLOB"))
            {
                return unicode ? DatabaseSuperDataType.NText : DatabaseSuperDataType.Text;
            }
            if (StartsWithWords(name, "CHARACTER VARYING") || StartsWithWords(name, "CHAR VARYING") || StartsWithWords(name, "VARCHAR") || StartsWithWords(name, "LONG VARCHAR"))
            {
                return unicode ? DatabaseSuperDataType.NVarChar : DatabaseSuperDataType.VarChar;
            }
            if (StartsWithWords(name, "CHARACTER") || StartsWithWords(name, "CHAR"))
            {
                return unicode ? DatabaseSuperDataType.NChar : DatabaseSuperDataType.Char;
            }
            if (StartsWithWords(name, "VARGRAPHIC") || StartsWithWords(name, "LONG VARGRAPHIC"))
            {
                return DatabaseSuperDataType.NVarChar;
            }
            if (StartsWithWords(name, "GRAPHIC"))
            {
                return DatabaseSuperDataType.NChar;
            }
            if (StartsWithWords(name, "BINARY LARGE OBJECT") || StartsWithWords(name, "BLOB"))
            {
                return DatabaseSuperDataType.Blob;
            }
            if (StartsWithWords(name, "DOUBLE PRECISION"))
            {
                return DatabaseSuperDataType.Float;
            }

            string firstWord = name.Split(' ')[0];
            switch (firstWord)
            {
                case "BYTE":
                    superType = DatabaseSuperDataType.Binary;
                    break;
                case "VARBYTE":
                    superType = DatabaseSuperDataType.VarBinary;
                    break;
                // BYTEINT is signed (-128 to 127); TinyInt is the nearest super type.
                case "BYTEINT":
                    superType = DatabaseSuperDataType.TinyInt;
                    break;
                case "SMALLINT":
                    superType = DatabaseSuperDataType.SmallInt;
                    break;
                case "INTEGER":
                case "INT":
                    superType = DatabaseSuperDataType.Int32;
                    break;
                case "BIGINT":
                    superType = DatabaseSuperDataType.BigInt;
                    break;
                case "DECIMAL":
                case "DEC":
                case "NUMERIC":
                    superType = DatabaseSuperDataType.Decimal;
                    break;
                case "NUMBER":
                    superType = DatabaseSuperDataType.Numeric;
                    break;
                // Every Teradata floating type is an 8-byte double.
                case "FLOAT":
                case "REAL":
                    superType = DatabaseSuperDataType.Float;
                    break;
                case "DATE":
                    superType = DatabaseSuperDataType.Date;
                    break;
                case "XML":
                    superType = DatabaseSuperDataType.Xml;
                    break;
                case "JSON":
                    superType = unicode ? DatabaseSuperDataType.NText : DatabaseSuperDataType.Text;
                    break;
                case "ST_GEOMETRY":
                    superType = DatabaseSuperDataType.Geometry;
                    break;
                default:
                    throw new Exception("Unexpected Teradata type: '" + dbTypeString + "'");
            }

            return superType;
        }

        #endregion

        #region IDatabaseTypeConverter Members

        /// <summary>
        /// Takes a Teradata type, as a name, a ColumnType code, a boxed DbType or a
        /// DatabaseSuperDataType, and returns the type name the output database uses for it.
        /// </summary>
        public override object ConvertType(object dbType, DatabaseType databaseType)
        {
            DatabaseSuperDataType superType = ToSuperType(dbType);
            return DatabaseTypeConverterManagerFactory.GetTypeAsString(databaseType, superType);
        }

        /// <summary>
        /// The bare Teradata column type for a super type, as used in CREATE TABLE and ALTER
        /// TABLE; the caller adds any size, and CHARACTER SET UNICODE for the national text types
        /// (NChar, NVarChar, NText and the like), which name the same CHAR, VARCHAR and CLOB. A
        /// GUID is CHAR(36). Teradata has no boolean (BYTEINT holds it), no unsigned types (each
        /// widens to the next signed one that holds it; TinyInt, unsigned in SQL Server, is
        /// SMALLINT) and one floating type (FLOAT). Udt, Structured and the COM interface types
        /// have no column type and throw.
        /// </summary>
        public override string GetTypeAsString(DatabaseSuperDataType type)
        {
            string ret;

            switch (type)
            {
                case DatabaseSuperDataType.Bit:
                case DatabaseSuperDataType.Boolean:
                    ret = "BYTEINT";
                    break;
                case DatabaseSuperDataType.Int16:
                case DatabaseSuperDataType.Short:
                case DatabaseSuperDataType.SmallInt:
                case DatabaseSuperDataType.TinyInt:
                case DatabaseSuperDataType.UByte:
                case DatabaseSuperDataType.UnsignedTinyInt:
                    ret = "SMALLINT";
                    break;
                case DatabaseSuperDataType.Counter:
                case DatabaseSuperDataType.Error:
                case DatabaseSuperDataType.Int24:
                case DatabaseSuperDataType.Int32:
                case DatabaseSuperDataType.Long:
                case DatabaseSuperDataType.UInt16:
                case DatabaseSuperDataType.UInt24:
                case DatabaseSuperDataType.UnsignedSmallInt:
                case DatabaseSuperDataType.Year:
                    ret = "INTEGER";
                    break;
                case DatabaseSuperDataType.BigInt:
                case DatabaseSuperDataType.Int64:
                case DatabaseSuperDataType.UInt32:
                case DatabaseSuperDataType.UnsignedInt:
                    ret = "BIGINT";
                    break;
                case DatabaseSuperDataType.Currency:
                case DatabaseSuperDataType.Decimal:
                case DatabaseSuperDataType.Money:
                case DatabaseSuperDataType.NewDecimal:
                case DatabaseSuperDataType.SmallMoney:
                case DatabaseSuperDataType.UInt64:
                case DatabaseSuperDataType.UnsignedBigInt:
                case DatabaseSuperDataType.VarNumeric:
                    ret = "DECIMAL";
                    break;
                case DatabaseSuperDataType.Numeric:
                    ret = "NUMERIC";
                    break;
                case DatabaseSuperDataType.Double:
                case DatabaseSuperDataType.Float:
                case DatabaseSuperDataType.Real:
                case DatabaseSuperDataType.Single:
                    ret = "FLOAT";
                    break;
                case DatabaseSuperDataType.Char:
                case DatabaseSuperDataType.NChar:
                case DatabaseSuperDataType.WChar:
                    ret = "CHAR";
                    break;
                case DatabaseSuperDataType.BSTR:
                case DatabaseSuperDataType.Empty:
                case DatabaseSuperDataType.NVarChar:
                case DatabaseSuperDataType.PropVariant:
                case DatabaseSuperDataType.Set:
                case DatabaseSuperDataType.String:
                case DatabaseSuperDataType.TinyText:
                case DatabaseSuperDataType.VarChar:
                case DatabaseSuperDataType.Variant:
                case DatabaseSuperDataType.VarString:
                case DatabaseSuperDataType.VarWChar:
                    ret = "VARCHAR";
                    break;
                case DatabaseSuperDataType.LongText:
                case DatabaseSuperDataType.LongVarChar:
                case DatabaseSuperDataType.LongVarWChar:
                case DatabaseSuperDataType.NText:
                case DatabaseSuperDataType.Text:
                    ret = "CLOB";
                    break;
                case DatabaseSuperDataType.Guid:
                case DatabaseSuperDataType.UniqueIdentifier:
                    ret = "CHAR(36)";
                    break;
                case DatabaseSuperDataType.Binary:
                case DatabaseSuperDataType.Timestamp:
                    ret = "BYTE";
                    break;
                case DatabaseSuperDataType.TinyBlob:
                case DatabaseSuperDataType.VarBinary:
                    ret = "VARBYTE";
                    break;
                case DatabaseSuperDataType.Blob:
                case DatabaseSuperDataType.Image:
                case DatabaseSuperDataType.LongBinary:
                case DatabaseSuperDataType.LongVarBinary:
                case DatabaseSuperDataType.MediumBlob:
                    ret = "BLOB";
                    break;
                case DatabaseSuperDataType.Date:
                case DatabaseSuperDataType.DBDate:
                case DatabaseSuperDataType.Newdate:
                    ret = "DATE";
                    break;
                case DatabaseSuperDataType.DBTime:
                case DatabaseSuperDataType.Time:
                    ret = "TIME";
                    break;
                case DatabaseSuperDataType.DateTime:
                case DatabaseSuperDataType.DateTime2:
                case DatabaseSuperDataType.DBTimeStamp:
                case DatabaseSuperDataType.Filetime:
                case DatabaseSuperDataType.SmallDateTime:
                    ret = "TIMESTAMP";
                    break;
                case DatabaseSuperDataType.DateTimeOffset:
                    ret = "TIMESTAMP WITH TIME ZONE";
                    break;
                case DatabaseSuperDataType.Xml:
                    ret = "XML";
                    break;
                case DatabaseSuperDataType.Geography:
                case DatabaseSuperDataType.Geometry:
                    ret = "ST_GEOMETRY";
                    break;
                default:
                    throw new Exception("No Teradata column type for DatabaseSuperDataType: " + type);
            }

            return ret;
        }

        /// <summary>
        /// 255 characters or bytes for CHAR, VARCHAR and VARBYTE, 8 for a row version's BYTE, 18
        /// digits for a DECIMAL (19 for money, 10 for small money, 20 for the unsigned 64-bit
        /// types), and 0 for a type that takes no size.
        /// </summary>
        public override int GetDefaultLength(DatabaseSuperDataType type)
        {
            int ret = 0;

            switch (type)
            {
                case DatabaseSuperDataType.Timestamp:
                    ret = 8;
                    break;
                case DatabaseSuperDataType.Currency:
                case DatabaseSuperDataType.Money:
                    ret = 19;
                    break;
                case DatabaseSuperDataType.SmallMoney:
                    ret = 10;
                    break;
                case DatabaseSuperDataType.UInt64:
                case DatabaseSuperDataType.UnsignedBigInt:
                    ret = 20;
                    break;
                default:
                    switch (GetTypeAsString(type))
                    {
                        case "CHAR":
                        case "VARCHAR":
                        case "BYTE":
                        case "VARBYTE":
                            ret = 255;
                            break;
                        case "DECIMAL":
                        case "NUMERIC":
                            ret = 18;
                            break;
                        default:
                            ret = 0;
                            break;
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 6 decimal places for a DECIMAL (4 for money, 0 for the unsigned 64-bit types, which are
        /// whole numbers), 6 fractional-second digits for TIME and TIMESTAMP (0 for a small date
        /// time), and 0 otherwise.
        /// </summary>
        public override int GetDefaultPrecision(DatabaseSuperDataType type)
        {
            int ret = 0;

            switch (type)
            {
                case DatabaseSuperDataType.Currency:
                case DatabaseSuperDataType.Money:
                case DatabaseSuperDataType.SmallMoney:
                    ret = 4;
                    break;
                case DatabaseSuperDataType.UInt64:
                case DatabaseSuperDataType.UnsignedBigInt:
                case DatabaseSuperDataType.SmallDateTime:
                    ret = 0;
                    break;
                default:
                    switch (GetTypeAsString(type))
                    {
                        case "DECIMAL":
                        case "NUMERIC":
                        case "TIME":
                        case "TIMESTAMP":
                        case "TIMESTAMP WITH TIME ZONE":
                            ret = 6;
                            break;
                        default:
                            ret = 0;
                            break;
                    }
                    break;
            }

            return ret;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Upper case, blanks collapsed, sizes in brackets and a SYSUDTLIB. prefix removed:
        /// " varchar(20)  character set unicode" gives "VARCHAR CHARACTER SET UNICODE".
        /// </summary>
        private static string NormalizeTypeName(string dbTypeString)
        {
            string name = Parenthesized.Replace(dbTypeString ?? "", " ");
            name = Blanks.Replace(name, " ").Trim().ToUpperInvariant();
            if (name.StartsWith("SYSUDTLIB.", StringComparison.Ordinal))
            {
                name = name.Substring("SYSUDTLIB.".Length);
            }
            return name;
        }

        private static bool StartsWithWords(string name, string words)
        {
            return name == words || name.StartsWith(words + " ", StringComparison.Ordinal);
        }

        /// <summary>
        /// The super type of a DBC.ColumnsV ColumnType code, blank-trimmed ("I " is "I"); false for
        /// a string that is no code.
        /// </summary>
        private static bool FromColumnTypeCode(string code, out DatabaseSuperDataType superType)
        {
            switch (code)
            {
                case "I1":
                    superType = DatabaseSuperDataType.TinyInt;
                    return true;
                case "I2":
                    superType = DatabaseSuperDataType.SmallInt;
                    return true;
                case "I":
                    superType = DatabaseSuperDataType.Int32;
                    return true;
                case "I8":
                    superType = DatabaseSuperDataType.BigInt;
                    return true;
                case "D":
                    superType = DatabaseSuperDataType.Decimal;
                    return true;
                case "N":
                    superType = DatabaseSuperDataType.Numeric;
                    return true;
                case "F":
                    superType = DatabaseSuperDataType.Float;
                    return true;
                case "CF":
                    superType = DatabaseSuperDataType.Char;
                    return true;
                case "CV":
                    superType = DatabaseSuperDataType.VarChar;
                    return true;
                case "CO":
                case "JN":
                    superType = DatabaseSuperDataType.Text;
                    return true;
                case "GF":
                    superType = DatabaseSuperDataType.NChar;
                    return true;
                case "GV":
                    superType = DatabaseSuperDataType.NVarChar;
                    return true;
                case "BF":
                    superType = DatabaseSuperDataType.Binary;
                    return true;
                case "BV":
                    superType = DatabaseSuperDataType.VarBinary;
                    return true;
                case "BO":
                    superType = DatabaseSuperDataType.Blob;
                    return true;
                case "DA":
                    superType = DatabaseSuperDataType.Date;
                    return true;
                case "AT":
                case "TZ":
                    superType = DatabaseSuperDataType.Time;
                    return true;
                case "TS":
                    superType = DatabaseSuperDataType.DateTime2;
                    return true;
                case "SZ":
                    superType = DatabaseSuperDataType.DateTimeOffset;
                    return true;
                // INTERVAL DAY ... SECOND kinds.
                case "DY":
                case "DH":
                case "DM":
                case "DS":
                case "HR":
                case "HM":
                case "HS":
                case "MI":
                case "MS":
                case "SC":
                    superType = DatabaseSuperDataType.Time;
                    return true;
                // INTERVAL YEAR, MONTH and YEAR TO MONTH, and the PERIOD kinds.
                case "YR":
                case "YM":
                case "MO":
                case "PD":
                case "PM":
                case "PS":
                case "PT":
                case "PZ":
                    superType = DatabaseSuperDataType.VarChar;
                    return true;
                case "XM":
                    superType = DatabaseSuperDataType.Xml;
                    return true;
                // User-defined types and arrays.
                case "UT":
                case "A1":
                case "AN":
                    superType = DatabaseSuperDataType.Udt;
                    return true;
                default:
                    superType = DatabaseSuperDataType.Empty;
                    return false;
            }
        }

        private static DatabaseSuperDataType DbTypeAsSuperType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.AnsiString:
                    return DatabaseSuperDataType.VarChar;
                case DbType.AnsiStringFixedLength:
                    return DatabaseSuperDataType.Char;
                case DbType.Binary:
                    return DatabaseSuperDataType.VarBinary;
                case DbType.Boolean:
                    return DatabaseSuperDataType.Boolean;
                case DbType.Byte:
                    return DatabaseSuperDataType.UnsignedTinyInt;
                case DbType.Currency:
                    return DatabaseSuperDataType.Currency;
                case DbType.Date:
                    return DatabaseSuperDataType.Date;
                case DbType.DateTime:
                    return DatabaseSuperDataType.DateTime;
                case DbType.DateTime2:
                    return DatabaseSuperDataType.DateTime2;
                case DbType.DateTimeOffset:
                    return DatabaseSuperDataType.DateTimeOffset;
                case DbType.Decimal:
                    return DatabaseSuperDataType.Decimal;
                case DbType.Double:
                    return DatabaseSuperDataType.Double;
                case DbType.Guid:
                    return DatabaseSuperDataType.Guid;
                case DbType.Int16:
                    return DatabaseSuperDataType.Int16;
                case DbType.Int32:
                    return DatabaseSuperDataType.Int32;
                case DbType.Int64:
                    return DatabaseSuperDataType.Int64;
                case DbType.Object:
                    return DatabaseSuperDataType.Variant;
                case DbType.SByte:
                    return DatabaseSuperDataType.TinyInt;
                case DbType.Single:
                    return DatabaseSuperDataType.Single;
                case DbType.String:
                    return DatabaseSuperDataType.NVarChar;
                case DbType.StringFixedLength:
                    return DatabaseSuperDataType.NChar;
                case DbType.Time:
                    return DatabaseSuperDataType.Time;
                case DbType.UInt16:
                    return DatabaseSuperDataType.UInt16;
                case DbType.UInt32:
                    return DatabaseSuperDataType.UInt32;
                case DbType.UInt64:
                    return DatabaseSuperDataType.UInt64;
                case DbType.VarNumeric:
                    return DatabaseSuperDataType.VarNumeric;
                case DbType.Xml:
                    return DatabaseSuperDataType.Xml;
                default:
                    throw new Exception("Unexpected DbType: " + dbType);
            }
        }

        private static Type DbTypeAsSystemType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                case DbType.String:
                case DbType.StringFixedLength:
                case DbType.Xml:
                    return typeof(String);
                case DbType.Binary:
                    return typeof(Byte[]);
                case DbType.Boolean:
                    return typeof(Boolean);
                case DbType.Byte:
                    return typeof(Byte);
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.VarNumeric:
                    return typeof(Decimal);
                case DbType.Date:
                case DbType.DateTime:
                case DbType.DateTime2:
                    return typeof(DateTime);
                case DbType.DateTimeOffset:
                    return typeof(DateTimeOffset);
                case DbType.Double:
                    return typeof(Double);
                case DbType.Guid:
                    return typeof(Guid);
                case DbType.Int16:
                    return typeof(Int16);
                case DbType.Int32:
                    return typeof(Int32);
                case DbType.Int64:
                    return typeof(Int64);
                case DbType.Object:
                    return typeof(object);
                case DbType.SByte:
                    return typeof(SByte);
                case DbType.Single:
                    return typeof(Single);
                case DbType.Time:
                    return typeof(TimeSpan);
                case DbType.UInt16:
                    return typeof(UInt16);
                case DbType.UInt32:
                    return typeof(UInt32);
                case DbType.UInt64:
                    return typeof(UInt64);
                default:
                    throw new Exception("Unexpected DbType: " + dbType);
            }
        }

        #endregion
    }
}
