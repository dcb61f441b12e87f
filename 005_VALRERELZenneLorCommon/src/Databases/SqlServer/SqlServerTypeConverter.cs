using System;
using System.Data;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;

namespace VALREREL.ZenneLor.Common.Databases.SqlServer
{
    /// <summary>
    /// Maps between SqlDbType, SQL Server type names, .NET types and DatabaseSuperDataType. Every
    /// object parameter named dbType must be a boxed SqlDbType. GetTypeAsString gives the bare
    /// SQL Server type name ("nvarchar", not "nvarchar(255)"); GetDefaultLength gives what goes in
    /// its brackets (characters or bytes, or all the digits of a decimal) and GetDefaultPrecision
    /// the digits after the decimal point (a decimal's scale, a time's fractional seconds).
    /// </summary>
    public class SqlServerTypeConverter : AbstractDatabaseDataProviderTypeConverterManager
    {
        #region Constructors

        public SqlServerTypeConverter()
            : base(DataProviderType.SqlServer)
        {
            DatabaseType = DatabaseType.SqlServer;
        }

        #endregion

        #region IDataProviderTypeConverter Members

        /// <summary>
        /// The .NET type SqlClient uses for values of the given SqlDbType.
        /// </summary>
        public override Type GetSystemType(object dbType)
        {
            Type type = null;

            // Unboxing cast: anything but a boxed SqlDbType (or a boxed int) throws here.
            SqlDbType sqlDbType = (SqlDbType)dbType;
            switch (sqlDbType)
            {
                case SqlDbType.BigInt:
                    type = typeof(Int64);
                    break;
                case SqlDbType.Binary:
                    type = typeof(Byte[]);
                    break;
                case SqlDbType.Bit:
                    type = typeof(Boolean);
                    break;
                case SqlDbType.Char:
                    type = typeof(String);
                    break;
                case SqlDbType.Date:
                    type = typeof(DateTime);
                    break;
                case SqlDbType.DateTime:
                    type = typeof(DateTime);
                    break;
                case SqlDbType.DateTime2:
                    type = typeof(DateTime);
                    break;
                case SqlDbType.DateTimeOffset:
                    type = typeof(DateTimeOffset);
                    break;
                case SqlDbType.Decimal:
                    type = typeof(Decimal);
                    break;
                case SqlDbType.Float:
                    type = typeof(Double);
                    break;
                case SqlDbType.Image:
                    type = typeof(Byte[]);
                    break;
                case SqlDbType.Int:
                    type = typeof(Int32);
                    break;
                case SqlDbType.Money:
                    type = typeof(Decimal);
                    break;
                case SqlDbType.NChar:
                    type = typeof(String);
                    break;
                case SqlDbType.NText:
                    type = typeof(String);
                    break;
                case SqlDbType.NVarChar:
                    type = typeof(String);
                    break;
                case SqlDbType.Real:
                    type = typeof(Single);
                    break;
                case SqlDbType.SmallDateTime:
                    type = typeof(DateTime);
                    break;
                case SqlDbType.SmallInt:
                    type = typeof(Int16);
                    break;
                case SqlDbType.SmallMoney:
                    type = typeof(Decimal);
                    break;
                // A table-valued parameter.
                case SqlDbType.Structured:
                    type = typeof(DataTable);
                    break;
                case SqlDbType.Text:
                    type = typeof(String);
                    break;
                case SqlDbType.Time:
                    type = typeof(TimeSpan);
                    break;
                // timestamp is the binary row version, not a date.
                case SqlDbType.Timestamp:
                    type = typeof(Byte[]);
                    break;
                case SqlDbType.TinyInt:
                    type = typeof(Byte);
                    break;
                case SqlDbType.Udt:
                    type = typeof(object);
                    break;
                case SqlDbType.UniqueIdentifier:
                    type = typeof(Guid);
                    break;
                case SqlDbType.VarBinary:
                    type = typeof(Byte[]);
                    break;
                case SqlDbType.VarChar:
                    type = typeof(String);
                    break;
                case SqlDbType.Variant:
                    type = typeof(object);
                    break;
                case SqlDbType.Xml:
                    type = typeof(String);
                    break;
                default:
                    throw new Exception("Unexpected type: " + sqlDbType);
            }

            return type;
        }

        /// <summary>
        /// Each SqlDbType maps to the super type of the same name, except Int, which maps to Int32.
        /// </summary>
        public override DatabaseSuperDataType ToSuperType(object dbType)
        {
            DatabaseSuperDataType superType;

            SqlDbType sqlDbType = (SqlDbType)dbType;
            switch (sqlDbType)
            {
                case SqlDbType.BigInt:
                    superType = DatabaseSuperDataType.BigInt;
                    break;
                case SqlDbType.Binary:
                    superType = DatabaseSuperDataType.Binary;
                    break;
                case SqlDbType.Bit:
                    superType = DatabaseSuperDataType.Bit;
                    break;
                case SqlDbType.Char:
                    superType = DatabaseSuperDataType.Char;
                    break;
                case SqlDbType.Date:
                    superType = DatabaseSuperDataType.Date;
                    break;
                case SqlDbType.DateTime:
                    superType = DatabaseSuperDataType.DateTime;
                    break;
                case SqlDbType.DateTime2:
                    superType = DatabaseSuperDataType.DateTime2;
                    break;
                case SqlDbType.DateTimeOffset:
                    superType = DatabaseSuperDataType.DateTimeOffset;
                    break;
                case SqlDbType.Decimal:
                    superType = DatabaseSuperDataType.Decimal;
                    break;
                case SqlDbType.Float:
                    superType = DatabaseSuperDataType.Float;
                    break;
                case SqlDbType.Image:
                    superType = DatabaseSuperDataType.Image;
                    break;
                case SqlDbType.Int:
                    superType = DatabaseSuperDataType.Int32;
                    break;
                case SqlDbType.Money:
                    superType = DatabaseSuperDataType.Money;
                    break;
                case SqlDbType.NChar:
                    superType = DatabaseSuperDataType.NChar;
                    break;
                case SqlDbType.NText:
                    superType = DatabaseSuperDataType.NText;
                    break;
                case SqlDbType.NVarChar:
                    superType = DatabaseSuperDataType.NVarChar;
                    break;
                case SqlDbType.Real:
                    superType = DatabaseSuperDataType.Real;
                    break;
                case SqlDbType.SmallDateTime:
                    superType = DatabaseSuperDataType.SmallDateTime;
                    break;
                case SqlDbType.SmallInt:
                    superType = DatabaseSuperDataType.SmallInt;
                    break;
                case SqlDbType.SmallMoney:
                    superType = DatabaseSuperDataType.SmallMoney;
                    break;
                case SqlDbType.Structured:
                    superType = DatabaseSuperDataType.Structured;
                    break;
                case SqlDbType.Text:
                    superType = DatabaseSuperDataType.Text;
                    break;
                case SqlDbType.Time:
                    superType = DatabaseSuperDataType.Time;
                    break;
                case SqlDbType.Timestamp:
                    superType = DatabaseSuperDataType.Timestamp;
                    break;
                case SqlDbType.TinyInt:
                    superType = DatabaseSuperDataType.TinyInt;
                    break;
                case SqlDbType.Udt:
                    superType = DatabaseSuperDataType.Udt;
                    break;
                case SqlDbType.UniqueIdentifier:
                    superType = DatabaseSuperDataType.UniqueIdentifier;
                    break;
                case SqlDbType.VarBinary:
                    superType = DatabaseSuperDataType.VarBinary;
                    break;
                case SqlDbType.VarChar:
                    superType = DatabaseSuperDataType.VarChar;
                    break;
                case SqlDbType.Variant:
                    superType = DatabaseSuperDataType.Variant;
                    break;
                case SqlDbType.Xml:
                    superType = DatabaseSuperDataType.Xml;
                    break;
                default:
                    throw new Exception("Unexpected type: " + sqlDbType);
            }

            return superType;
        }

        /// <summary>
        /// Many-to-one mapping that returns a boxed SqlDbType, so round trips are not identity: for
        /// example String gives NVarChar, and ToSuperType then gives NVarChar. Long text and long
        /// binary go to the unsized Text, NText and Image; unsigned integers widen to the next
        /// signed type that holds them; Geography and Geometry are Udt.
        /// </summary>
        public override object FromDatabaseSuperDataType(DatabaseSuperDataType type)
        {
            SqlDbType sqlDbType;

            switch (type)
            {
                case DatabaseSuperDataType.Empty:
                    sqlDbType = SqlDbType.Variant;
                    break;
                case DatabaseSuperDataType.BigInt:
                    sqlDbType = SqlDbType.BigInt;
                    break;
                case DatabaseSuperDataType.Binary:
                    sqlDbType = SqlDbType.Binary;
                    break;
                case DatabaseSuperDataType.Bit:
                    sqlDbType = SqlDbType.Bit;
                    break;
                case DatabaseSuperDataType.Blob:
                    sqlDbType = SqlDbType.Image;
                    break;
                case DatabaseSuperDataType.Boolean:
                    sqlDbType = SqlDbType.Bit;
                    break;
                case DatabaseSuperDataType.BSTR:
                    sqlDbType = SqlDbType.NVarChar;
                    break;
                case DatabaseSuperDataType.Char:
                    sqlDbType = SqlDbType.Char;
                    break;
                case DatabaseSuperDataType.Counter:
                    sqlDbType = SqlDbType.Int;
                    break;
                case DatabaseSuperDataType.Currency:
                    sqlDbType = SqlDbType.Money;
                    break;
                case DatabaseSuperDataType.Date:
                    sqlDbType = SqlDbType.Date;
                    break;
                case DatabaseSuperDataType.DateTime:
                    sqlDbType = SqlDbType.DateTime;
                    break;
                case DatabaseSuperDataType.DateTime2:
                    sqlDbType = SqlDbType.DateTime2;
                    break;
                case DatabaseSuperDataType.DateTimeOffset:
                    sqlDbType = SqlDbType.DateTimeOffset;
                    break;
                case DatabaseSuperDataType.DBDate:
                    sqlDbType = SqlDbType.Date;
                    break;
                case DatabaseSuperDataType.DBTime:
                    sqlDbType = SqlDbType.Time;
                    break;
                // OLE DB's DBTimeStamp is a date and time, not a row version.
                case DatabaseSuperDataType.DBTimeStamp:
                    sqlDbType = SqlDbType.DateTime;
                    break;
                case DatabaseSuperDataType.Decimal:
                    sqlDbType = SqlDbType.Decimal;
                    break;
                case DatabaseSuperDataType.Double:
                    sqlDbType = SqlDbType.Float;
                    break;
                // An OLE DB error value is a 32-bit status code.
                case DatabaseSuperDataType.Error:
                    sqlDbType = SqlDbType.Int;
                    break;
                case DatabaseSuperDataType.Filetime:
                    sqlDbType = SqlDbType.DateTime;
                    break;
                case DatabaseSuperDataType.Float:
                    sqlDbType = SqlDbType.Float;
                    break;
                case DatabaseSuperDataType.Geography:
                    sqlDbType = SqlDbType.Udt;
                    break;
                case DatabaseSuperDataType.Geometry:
                    sqlDbType = SqlDbType.Udt;
                    break;
                case DatabaseSuperDataType.Guid:
                    sqlDbType = SqlDbType.UniqueIdentifier;
                    break;
                case DatabaseSuperDataType.IDispatch:
                    sqlDbType = SqlDbType.Variant;
                    break;
                case DatabaseSuperDataType.Image:
                    sqlDbType = SqlDbType.Image;
                    break;
                case DatabaseSuperDataType.Int16:
                    sqlDbType = SqlDbType.SmallInt;
                    break;
                case DatabaseSuperDataType.Int24:
                    sqlDbType = SqlDbType.Int;
                    break;
                case DatabaseSuperDataType.Int32:
                    sqlDbType = SqlDbType.Int;
                    break;
                case DatabaseSuperDataType.Int64:
                    sqlDbType = SqlDbType.BigInt;
                    break;
                case DatabaseSuperDataType.IUnknown:
                    sqlDbType = SqlDbType.Variant;
                    break;
                case DatabaseSuperDataType.Long:
                    sqlDbType = SqlDbType.Int;
                    break;
                case DatabaseSuperDataType.LongBinary:
                    sqlDbType = SqlDbType.Image;
                    break;
                case DatabaseSuperDataType.LongText:
                    sqlDbType = SqlDbType.Text;
                    break;
                case DatabaseSuperDataType.LongVarBinary:
                    sqlDbType = SqlDbType.Image;
                    break;
                case DatabaseSuperDataType.LongVarChar:
                    sqlDbType = SqlDbType.Text;
                    break;
                case DatabaseSuperDataType.LongVarWChar:
                    sqlDbType = SqlDbType.NText;
                    break;
                case DatabaseSuperDataType.MediumBlob:
                    sqlDbType = SqlDbType.Image;
                    break;
                case DatabaseSuperDataType.Money:
                    sqlDbType = SqlDbType.Money;
                    break;
                case DatabaseSuperDataType.NChar:
                    sqlDbType = SqlDbType.NChar;
                    break;
                case DatabaseSuperDataType.Newdate:
                    sqlDbType = SqlDbType.Date;
                    break;
                case DatabaseSuperDataType.NewDecimal:
                    sqlDbType = SqlDbType.Decimal;
                    break;
                case DatabaseSuperDataType.NText:
                    sqlDbType = SqlDbType.NText;
                    break;
                case DatabaseSuperDataType.Numeric:
                    sqlDbType = SqlDbType.Decimal;
                    break;
                case DatabaseSuperDataType.NVarChar:
                    sqlDbType = SqlDbType.NVarChar;
                    break;
                case DatabaseSuperDataType.PropVariant:
                    sqlDbType = SqlDbType.Variant;
                    break;
                case DatabaseSuperDataType.Real:
                    sqlDbType = SqlDbType.Real;
                    break;
                // A MySQL SET value is the text of its chosen members.
                case DatabaseSuperDataType.Set:
                    sqlDbType = SqlDbType.VarChar;
                    break;
                case DatabaseSuperDataType.Short:
                    sqlDbType = SqlDbType.SmallInt;
                    break;
                case DatabaseSuperDataType.Single:
                    sqlDbType = SqlDbType.Real;
                    break;
                case DatabaseSuperDataType.SmallDateTime:
                    sqlDbType = SqlDbType.SmallDateTime;
                    break;
                case DatabaseSuperDataType.SmallInt:
                    sqlDbType = SqlDbType.SmallInt;
                    break;
                case DatabaseSuperDataType.SmallMoney:
                    sqlDbType = SqlDbType.SmallMoney;
                    break;
                // .NET strings are Unicode.
                case DatabaseSuperDataType.String:
                    sqlDbType = SqlDbType.NVarChar;
                    break;
                case DatabaseSuperDataType.Structured:
                    sqlDbType = SqlDbType.Structured;
                    break;
                case DatabaseSuperDataType.Text:
                    sqlDbType = SqlDbType.Text;
                    break;
                case DatabaseSuperDataType.Time:
                    sqlDbType = SqlDbType.Time;
                    break;
                case DatabaseSuperDataType.Timestamp:
                    sqlDbType = SqlDbType.Timestamp;
                    break;
                case DatabaseSuperDataType.TinyBlob:
                    sqlDbType = SqlDbType.VarBinary;
                    break;
                case DatabaseSuperDataType.TinyInt:
                    sqlDbType = SqlDbType.TinyInt;
                    break;
                case DatabaseSuperDataType.TinyText:
                    sqlDbType = SqlDbType.VarChar;
                    break;
                case DatabaseSuperDataType.UByte:
                    sqlDbType = SqlDbType.TinyInt;
                    break;
                case DatabaseSuperDataType.Udt:
                    sqlDbType = SqlDbType.Udt;
                    break;
                case DatabaseSuperDataType.UInt16:
                    sqlDbType = SqlDbType.Int;
                    break;
                case DatabaseSuperDataType.UInt24:
                    sqlDbType = SqlDbType.Int;
                    break;
                case DatabaseSuperDataType.UInt32:
                    sqlDbType = SqlDbType.BigInt;
                    break;
                // No SQL Server integer holds every UInt64, so decimal(20, 0) does.
                case DatabaseSuperDataType.UInt64:
                    sqlDbType = SqlDbType.Decimal;
                    break;
                case DatabaseSuperDataType.UniqueIdentifier:
                    sqlDbType = SqlDbType.UniqueIdentifier;
                    break;
                case DatabaseSuperDataType.UnsignedBigInt:
                    sqlDbType = SqlDbType.Decimal;
                    break;
                case DatabaseSuperDataType.UnsignedInt:
                    sqlDbType = SqlDbType.BigInt;
                    break;
                case DatabaseSuperDataType.UnsignedSmallInt:
                    sqlDbType = SqlDbType.Int;
                    break;
                case DatabaseSuperDataType.UnsignedTinyInt:
                    sqlDbType = SqlDbType.TinyInt;
                    break;
                case DatabaseSuperDataType.VarBinary:
                    sqlDbType = SqlDbType.VarBinary;
                    break;
                case DatabaseSuperDataType.VarChar:
                    sqlDbType = SqlDbType.VarChar;
                    break;
                case DatabaseSuperDataType.Variant:
                    sqlDbType = SqlDbType.Variant;
                    break;
                case DatabaseSuperDataType.VarNumeric:
                    sqlDbType = SqlDbType.Decimal;
                    break;
                case DatabaseSuperDataType.VarString:
                    sqlDbType = SqlDbType.VarChar;
                    break;
                case DatabaseSuperDataType.VarWChar:
                    sqlDbType = SqlDbType.NVarChar;
                    break;
                // OLE DB reports Unicode text columns, nvarchar among them, as WChar.
                case DatabaseSuperDataType.WChar:
                    sqlDbType = SqlDbType.NVarChar;
                    break;
                case DatabaseSuperDataType.Xml:
                    sqlDbType = SqlDbType.Xml;
                    break;
                case DatabaseSuperDataType.Year:
                    sqlDbType = SqlDbType.Int;
                    break;
                default:
                    throw new Exception("Unexpected or unimplemented DatabaseSuperDataType: " + type);
            }

            return sqlDbType;
        }

        /// <summary>
        /// The .NET type for a SQL Server type name; see ToSuperTypeFromdbTypeString.
        /// </summary>
        public override Type ToSystemTypeFromDbTypeString(string dbTypeString)
        {
            return DatabaseDataTypes.DatabaseSuperDataTypeAsSystemType(ToSuperTypeFromdbTypeString(dbTypeString));
        }

        /// <summary>
        /// Reads a SQL Server type name as INFORMATION_SCHEMA or sys.types give it. Case, brackets
        /// and a size suffix are ignored, so "[NVARCHAR](50)" gives NVarChar.
        /// </summary>
        public override DatabaseSuperDataType ToSuperTypeFromdbTypeString(string dbTypeString)
        {
            if (dbTypeString == null)
            {
                throw new ArgumentNullException("dbTypeString");
            }

            string name = dbTypeString.Trim();
            int open = name.IndexOf('(');
            if (open >= 0)
            {
                name = name.Substring(0, open);
            }
            name = name.Replace("[", "").Replace("]", "").Trim().ToLowerInvariant();

            DatabaseSuperDataType superType;

            switch (name)
            {
                case "bigint":
                    superType = DatabaseSuperDataType.BigInt;
                    break;
                case "binary":
                    superType = DatabaseSuperDataType.Binary;
                    break;
                case "bit":
                    superType = DatabaseSuperDataType.Bit;
                    break;
                case "char":
                    superType = DatabaseSuperDataType.Char;
                    break;
                case "date":
                    superType = DatabaseSuperDataType.Date;
                    break;
                case "datetime":
                    superType = DatabaseSuperDataType.DateTime;
                    break;
                case "datetime2":
                    superType = DatabaseSuperDataType.DateTime2;
                    break;
                case "datetimeoffset":
                    superType = DatabaseSuperDataType.DateTimeOffset;
                    break;
                case "decimal":
                    superType = DatabaseSuperDataType.Decimal;
                    break;
                case "float":
                    superType = DatabaseSuperDataType.Float;
                    break;
                case "geography":
                    superType = DatabaseSuperDataType.Geography;
                    break;
                case "geometry":
                    superType = DatabaseSuperDataType.Geometry;
                    break;
                case "hierarchyid":
                    superType = DatabaseSuperDataType.Udt;
                    break;
                case "image":
                    superType = DatabaseSuperDataType.Image;
                    break;
                case "int":
                    superType = DatabaseSuperDataType.Int32;
                    break;
                case "money":
                    superType = DatabaseSuperDataType.Money;
                    break;
                case "nchar":
                    superType = DatabaseSuperDataType.NChar;
                    break;
                case "ntext":
                    superType = DatabaseSuperDataType.NText;
                    break;
                case "numeric":
                    superType = DatabaseSuperDataType.Numeric;
                    break;
                case "nvarchar":
                    superType = DatabaseSuperDataType.NVarChar;
                    break;
                case "real":
                    superType = DatabaseSuperDataType.Real;
                    break;
                case "rowversion":
                    superType = DatabaseSuperDataType.Timestamp;
                    break;
                case "smalldatetime":
                    superType = DatabaseSuperDataType.SmallDateTime;
                    break;
                case "smallint":
                    superType = DatabaseSuperDataType.SmallInt;
                    break;
                case "smallmoney":
                    superType = DatabaseSuperDataType.SmallMoney;
                    break;
                case "sql_variant":
                    superType = DatabaseSuperDataType.Variant;
                    break;
                // sysname is nvarchar(128).
                case "sysname":
                    superType = DatabaseSuperDataType.NVarChar;
                    break;
                case "text":
                    superType = DatabaseSuperDataType.Text;
                    break;
                case "time":
                    superType = DatabaseSuperDataType.Time;
                    break;
                case "timestamp":
                    superType = DatabaseSuperDataType.Timestamp;
                    break;
                case "tinyint":
                    superType = DatabaseSuperDataType.TinyInt;
                    break;
                case "uniqueidentifier":
                    superType = DatabaseSuperDataType.UniqueIdentifier;
                    break;
                case "varbinary":
                    superType = DatabaseSuperDataType.VarBinary;
                    break;
                case "varchar":
                    superType = DatabaseSuperDataType.VarChar;
                    break;
                case "xml":
                    superType = DatabaseSuperDataType.Xml;
                    break;
                default:
                    throw new Exception("Unexpected SQL Server type: '" + dbTypeString + "'");
            }

            return superType;
        }

        #endregion

        #region IDatabaseTypeConverter Members

        /// <summary>
        /// Takes a SQL Server type, as a boxed SqlDbType, a type name such as "nvarchar" or a
        /// DatabaseSuperDataType, and returns the type name the output database uses for it.
        /// </summary>
        public override object ConvertType(object dbType, DatabaseType databaseType)
        {
            if (dbType == null)
            {
                throw new ArgumentNullException("dbType");
            }

            DatabaseSuperDataType superType;

            if (dbType is string)
            {
                superType = ToSuperTypeFromdbTypeString((string)dbType);
            }
            else if (dbType.GetType() == typeof(DatabaseSuperDataType))
            {
                superType = (DatabaseSuperDataType)dbType;
            }
            else if (dbType.GetType() == typeof(SqlDbType))
            {
                superType = ToSuperType(dbType);
            }
            else
            {
                throw new Exception("Unexpected dbType: " + dbType + " (" + dbType.GetType() + ")");
            }

            return DatabaseTypeConverterManagerFactory.GetTypeAsString(databaseType, superType);
        }

        /// <summary>
        /// The bare SQL Server column type for a super type, as used in CREATE TABLE and ALTER
        /// TABLE; the caller adds any size. Udt and Structured have no column type and throw.
        /// </summary>
        public override string GetTypeAsString(DatabaseSuperDataType type)
        {
            string ret;

            switch (type)
            {
                case DatabaseSuperDataType.Geography:
                    ret = "geography";
                    break;
                case DatabaseSuperDataType.Geometry:
                    ret = "geometry";
                    break;
                case DatabaseSuperDataType.Numeric:
                case DatabaseSuperDataType.VarNumeric:
                    ret = "numeric";
                    break;
                default:
                    ret = GetSqlDbTypeAsString((SqlDbType)FromDatabaseSuperDataType(type), type);
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 255 characters or bytes for the sized text and binary types, 18 digits for a decimal
        /// (20 for the unsigned 64-bit types), and 0 for a type that takes no size.
        /// </summary>
        public override int GetDefaultLength(DatabaseSuperDataType type)
        {
            int ret = 0;

            switch ((SqlDbType)FromDatabaseSuperDataType(type))
            {
                case SqlDbType.Binary:
                case SqlDbType.Char:
                case SqlDbType.NChar:
                case SqlDbType.NVarChar:
                case SqlDbType.VarBinary:
                case SqlDbType.VarChar:
                    ret = 255;
                    break;
                case SqlDbType.Decimal:
                    ret = IsUnsigned64(type) ? 20 : 18;
                    break;
                default:
                    ret = 0;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 6 decimal places for a decimal (0 for the unsigned 64-bit types, which are whole
        /// numbers), 7 fractional-second digits for time, datetime2 and datetimeoffset, and 0
        /// otherwise.
        /// </summary>
        public override int GetDefaultPrecision(DatabaseSuperDataType type)
        {
            int ret = 0;

            switch ((SqlDbType)FromDatabaseSuperDataType(type))
            {
                case SqlDbType.Decimal:
                    ret = IsUnsigned64(type) ? 0 : 6;
                    break;
                case SqlDbType.DateTime2:
                case SqlDbType.DateTimeOffset:
                case SqlDbType.Time:
                    ret = 7;
                    break;
                default:
                    ret = 0;
                    break;
            }

            return ret;
        }

        #endregion

        #region Private Methods

        private static string GetSqlDbTypeAsString(SqlDbType sqlDbType, DatabaseSuperDataType type)
        {
            string ret;

            switch (sqlDbType)
            {
                case SqlDbType.BigInt:
                    ret = "bigint";
                    break;
                case SqlDbType.Binary:
                    ret = "binary";
                    break;
                case SqlDbType.Bit:
                    ret = "bit";
                    break;
                case SqlDbType.Char:
                    ret = "char";
                    break;
                case SqlDbType.Date:
                    ret = "date";
                    break;
                case SqlDbType.DateTime:
                    ret = "datetime";
                    break;
                case SqlDbType.DateTime2:
                    ret = "datetime2";
                    break;
                case SqlDbType.DateTimeOffset:
                    ret = "datetimeoffset";
                    break;
                case SqlDbType.Decimal:
                    ret = "decimal";
                    break;
                case SqlDbType.Float:
                    ret = "float";
                    break;
                case SqlDbType.Image:
                    ret = "image";
                    break;
                case SqlDbType.Int:
                    ret = "int";
                    break;
                case SqlDbType.Money:
                    ret = "money";
                    break;
                case SqlDbType.NChar:
                    ret = "nchar";
                    break;
                case SqlDbType.NText:
                    ret = "ntext";
                    break;
                case SqlDbType.NVarChar:
                    ret = "nvarchar";
                    break;
                case SqlDbType.Real:
                    ret = "real";
                    break;
                case SqlDbType.SmallDateTime:
                    ret = "smalldatetime";
                    break;
                case SqlDbType.SmallInt:
                    ret = "smallint";
                    break;
                case SqlDbType.SmallMoney:
                    ret = "smallmoney";
                    break;
                case SqlDbType.Text:
                    ret = "text";
                    break;
                case SqlDbType.Time:
                    ret = "time";
                    break;
                case SqlDbType.Timestamp:
                    ret = "timestamp";
                    break;
                case SqlDbType.TinyInt:
                    ret = "tinyint";
                    break;
                case SqlDbType.UniqueIdentifier:
                    ret = "uniqueidentifier";
                    break;
                case SqlDbType.VarBinary:
                    ret = "varbinary";
                    break;
                case SqlDbType.VarChar:
                    ret = "varchar";
                    break;
                case SqlDbType.Variant:
                    ret = "sql_variant";
                    break;
                case SqlDbType.Xml:
                    ret = "xml";
                    break;
                // Udt and Structured name no column type of their own.
                default:
                    throw new Exception("No SQL Server column type for DatabaseSuperDataType: " + type);
            }

            return ret;
        }

        private static bool IsUnsigned64(DatabaseSuperDataType type)
        {
            return type == DatabaseSuperDataType.UInt64 || type == DatabaseSuperDataType.UnsignedBigInt;
        }

        #endregion
    }
}
