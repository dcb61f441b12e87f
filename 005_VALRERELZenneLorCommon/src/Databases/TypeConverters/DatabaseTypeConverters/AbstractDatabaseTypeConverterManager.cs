using System;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters
{
    /// <summary>
    /// Base for database type converters that need no data provider. The conversion is chosen by
    /// DatabaseType, so a subclass only has to set it; Dbf and the Jet databases (Access, Excel,
    /// Text) are handled here, any other DatabaseType throws. GetTypeAsString gives the bare type
    /// name; the length and precision that go in its brackets come from GetDefaultLength (the
    /// whole width) and GetDefaultPrecision (the digits after the decimal point).
    /// </summary>
    public abstract class AbstractDatabaseTypeConverterManager : IDatabaseTypeConverterManager
    {
        #region Properties

        private DatabaseType _DatabaseType;

        public DatabaseType DatabaseType
        {
            get { return _DatabaseType; }
            set { _DatabaseType = value; }
        }

        #endregion

        #region Constructors

        public AbstractDatabaseTypeConverterManager()
        {
        }

        public AbstractDatabaseTypeConverterManager(DatabaseType databaseType)
        {
            DatabaseType = databaseType;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Takes a type of this database, either a DatabaseSuperDataType or this database's type
        /// text (for Dbf "C", "N(10,2)", "F", "D", "L" or "M"), and returns the type name the
        /// output database uses for it, as its GetTypeAsString gives it.
        /// </summary>
        public virtual object ConvertType(object dbType, DatabaseType outputDatabaseType)
        {
            DatabaseSuperDataType superType = ToSuperType(dbType);
            return DatabaseTypeConverterManagerFactory.GetTypeAsString(outputDatabaseType, superType);
        }

        /// <summary>
        /// For Dbf the dBase field type letter: C (character), N (numeric), F (float), D (date),
        /// L (logical) or M (memo).
        /// </summary>
        public virtual string GetTypeAsString(DatabaseSuperDataType type)
        {
            string ret = null;

            switch (DatabaseType)
            {
                case DatabaseType.Dbf:
                    {
                        int length;
                        int precision;
                        ret = GetDbfField(type, out length, out precision);
                        break;
                    }
                case DatabaseType.Access:
                case DatabaseType.Access2007:
                case DatabaseType.Excel:
                case DatabaseType.Text:
                    {
                        ret = GetJetField(type);
                        break;
                    }
                default:
                    {
                        throw new Exception("Unexpected databaseType: " + DatabaseType);
                    }
            }

            return ret;
        }

        /// <summary>
        /// For Dbf the field width: 254 for character fields, the digits (with sign) a numeric
        /// field needs, 8 for dates, 1 for logicals and 10 for memos.
        /// </summary>
        public virtual int GetDefaultLength(DatabaseSuperDataType type)
        {
            int ret = 0;

            switch (DatabaseType)
            {
                case DatabaseType.Dbf:
                    {
                        int precision;
                        GetDbfField(type, out ret, out precision);
                        break;
                    }
                case DatabaseType.Access:
                case DatabaseType.Access2007:
                case DatabaseType.Excel:
                case DatabaseType.Text:
                    {
                        ret = GetJetField(type) == "TEXT" ? 255 : 0;
                        break;
                    }
                default:
                    {
                        throw new Exception("Unexpected databaseType: " + DatabaseType);
                    }
            }

            return ret;
        }

        /// <summary>
        /// For Dbf the decimal places of a numeric or float field, 0 for every other field.
        /// </summary>
        public virtual int GetDefaultPrecision(DatabaseSuperDataType type)
        {
            int ret = 0;

            switch (DatabaseType)
            {
                case DatabaseType.Dbf:
                    {
                        int length;
                        GetDbfField(type, out length, out ret);
                        break;
                    }
                case DatabaseType.Access:
                case DatabaseType.Access2007:
                case DatabaseType.Excel:
                case DatabaseType.Text:
                    {
                        ret = 0;
                        break;
                    }
                default:
                    {
                        throw new Exception("Unexpected databaseType: " + DatabaseType);
                    }
            }

            return ret;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A boxed DatabaseSuperDataType is taken as it is; a string is read as this database's
        /// type text.
        /// </summary>
        private DatabaseSuperDataType ToSuperType(object dbType)
        {
            if (dbType == null)
            {
                throw new ArgumentNullException("dbType");
            }

            DatabaseSuperDataType ret;

            if (dbType.GetType() == typeof(DatabaseSuperDataType))
            {
                ret = (DatabaseSuperDataType)dbType;
            }
            else if (dbType is string)
            {
                switch (DatabaseType)
                {
                    case DatabaseType.Dbf:
                        ret = DbfFieldToSuperType((string)dbType);
                        break;
                    case DatabaseType.Access:
                    case DatabaseType.Access2007:
                    case DatabaseType.Excel:
                    case DatabaseType.Text:
                        ret = JetFieldToSuperType((string)dbType);
                        break;
                    default:
                        throw new Exception("Unexpected databaseType: " + DatabaseType);
                }
            }
            else
            {
                throw new Exception("Unexpected dbType: " + dbType + " (" + dbType.GetType() + ")");
            }

            return ret;
        }

        #endregion

        #region dBase

        /// <summary>
        /// The dBase IV field for a super type, as its type letter, width and decimal places. Text
        /// up to 254 characters is C; long text, binary and spatial values go to a memo; dates lose
        /// their time of day; times, Guids and object values are kept as their text.
        /// </summary>
        private static string GetDbfField(DatabaseSuperDataType type, out int length, out int precision)
        {
            string field;
            precision = 0;

            switch (type)
            {
                case DatabaseSuperDataType.BSTR:
                case DatabaseSuperDataType.Char:
                case DatabaseSuperDataType.NChar:
                case DatabaseSuperDataType.NVarChar:
                case DatabaseSuperDataType.Set:
                case DatabaseSuperDataType.String:
                case DatabaseSuperDataType.TinyText:
                case DatabaseSuperDataType.VarChar:
                case DatabaseSuperDataType.VarString:
                case DatabaseSuperDataType.VarWChar:
                case DatabaseSuperDataType.WChar:
                    field = "C";
                    length = 254;
                    break;

                // Values without a dBase type of their own are written as their text.
                case DatabaseSuperDataType.Empty:
                case DatabaseSuperDataType.IDispatch:
                case DatabaseSuperDataType.IUnknown:
                case DatabaseSuperDataType.PropVariant:
                case DatabaseSuperDataType.Structured:
                case DatabaseSuperDataType.Udt:
                case DatabaseSuperDataType.Variant:
                    field = "C";
                    length = 254;
                    break;

                // "{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}"
                case DatabaseSuperDataType.Guid:
                case DatabaseSuperDataType.UniqueIdentifier:
                    field = "C";
                    length = 38;
                    break;

                // dBase has no time type; "hh:mm:ss.fffffff"
                case DatabaseSuperDataType.DBTime:
                case DatabaseSuperDataType.Time:
                    field = "C";
                    length = 16;
                    break;

                case DatabaseSuperDataType.LongText:
                case DatabaseSuperDataType.LongVarChar:
                case DatabaseSuperDataType.LongVarWChar:
                case DatabaseSuperDataType.NText:
                case DatabaseSuperDataType.Text:
                case DatabaseSuperDataType.Xml:
                    field = "M";
                    length = 10;
                    break;

                case DatabaseSuperDataType.Binary:
                case DatabaseSuperDataType.Blob:
                case DatabaseSuperDataType.Geography:
                case DatabaseSuperDataType.Geometry:
                case DatabaseSuperDataType.Image:
                case DatabaseSuperDataType.LongBinary:
                case DatabaseSuperDataType.LongVarBinary:
                case DatabaseSuperDataType.MediumBlob:
                case DatabaseSuperDataType.Timestamp:
                case DatabaseSuperDataType.TinyBlob:
                case DatabaseSuperDataType.VarBinary:
                    field = "M";
                    length = 10;
                    break;

                case DatabaseSuperDataType.Bit:
                case DatabaseSuperDataType.Boolean:
                    field = "L";
                    length = 1;
                    break;

                case DatabaseSuperDataType.Date:
                case DatabaseSuperDataType.DateTime:
                case DatabaseSuperDataType.DateTime2:
                case DatabaseSuperDataType.DateTimeOffset:
                case DatabaseSuperDataType.DBDate:
                case DatabaseSuperDataType.DBTimeStamp:
                case DatabaseSuperDataType.Filetime:
                case DatabaseSuperDataType.Newdate:
                case DatabaseSuperDataType.SmallDateTime:
                    field = "D";
                    length = 8;
                    break;

                // Integer widths hold the largest value of the type, with its sign.
                case DatabaseSuperDataType.TinyInt:
                case DatabaseSuperDataType.UByte:
                case DatabaseSuperDataType.UnsignedTinyInt:
                case DatabaseSuperDataType.Year:
                    field = "N";
                    length = 4;
                    break;

                case DatabaseSuperDataType.UInt16:
                case DatabaseSuperDataType.UnsignedSmallInt:
                    field = "N";
                    length = 5;
                    break;

                case DatabaseSuperDataType.Int16:
                case DatabaseSuperDataType.Short:
                case DatabaseSuperDataType.SmallInt:
                    field = "N";
                    length = 6;
                    break;

                case DatabaseSuperDataType.Int24:
                case DatabaseSuperDataType.UInt24:
                    field = "N";
                    length = 8;
                    break;

                case DatabaseSuperDataType.UInt32:
                case DatabaseSuperDataType.UnsignedInt:
                    field = "N";
                    length = 10;
                    break;

                case DatabaseSuperDataType.Counter:
                case DatabaseSuperDataType.Error:
                case DatabaseSuperDataType.Int32:
                case DatabaseSuperDataType.Long:
                    field = "N";
                    length = 11;
                    break;

                // 20 is the widest dBase IV numeric field.
                case DatabaseSuperDataType.BigInt:
                case DatabaseSuperDataType.Int64:
                case DatabaseSuperDataType.UInt64:
                case DatabaseSuperDataType.UnsignedBigInt:
                    field = "N";
                    length = 20;
                    break;

                case DatabaseSuperDataType.Currency:
                case DatabaseSuperDataType.Money:
                case DatabaseSuperDataType.SmallMoney:
                    field = "N";
                    length = 20;
                    precision = 4;
                    break;

                case DatabaseSuperDataType.Decimal:
                case DatabaseSuperDataType.NewDecimal:
                case DatabaseSuperDataType.Numeric:
                case DatabaseSuperDataType.VarNumeric:
                    field = "N";
                    length = 20;
                    precision = 6;
                    break;

                case DatabaseSuperDataType.Double:
                case DatabaseSuperDataType.Float:
                    field = "F";
                    length = 19;
                    precision = 11;
                    break;

                case DatabaseSuperDataType.Real:
                case DatabaseSuperDataType.Single:
                    field = "F";
                    length = 13;
                    precision = 6;
                    break;

                default:
                    throw new Exception("Unexpected or unimplemented DatabaseSuperDataType: " + type);
            }

            return field;
        }

        /// <summary>
        /// Reads dBase type text such as "C", "c(20)" or "N(10, 2)". A numeric field with no
        /// decimal places gives the smallest integer type that holds its width (Int32 up to 9
        /// digits, Int64 up to 18), otherwise Decimal.
        /// </summary>
        private static DatabaseSuperDataType DbfFieldToSuperType(string dbfField)
        {
            string text = dbfField.Trim().ToUpperInvariant();
            string code = text;
            int length = 0;
            int precision = 0;

            int open = text.IndexOf('(');
            if (open >= 0)
            {
                int close = text.IndexOf(')', open);
                if (close < 0)
                {
                    throw new Exception("Unexpected dBase field type: '" + dbfField + "'");
                }

                code = text.Substring(0, open).Trim();
                string[] sizes = text.Substring(open + 1, close - open - 1).Split(',');
                if (sizes.Length > 2
                    || !Int32.TryParse(sizes[0].Trim(), out length)
                    || (sizes.Length == 2 && !Int32.TryParse(sizes[1].Trim(), out precision)))
                {
                    throw new Exception("Unexpected dBase field type: '" + dbfField + "'");
                }
            }

            DatabaseSuperDataType ret;

            switch (code)
            {
                case "C":
                    ret = DatabaseSuperDataType.VarChar;
                    break;
                case "N":
                    if (precision == 0 && length > 0 && length <= 9)
                    {
                        ret = DatabaseSuperDataType.Int32;
                    }
                    else if (precision == 0 && length > 9 && length <= 18)
                    {
                        ret = DatabaseSuperDataType.Int64;
                    }
                    else
                    {
                        ret = DatabaseSuperDataType.Decimal;
                    }
                    break;
                case "F":
                    ret = DatabaseSuperDataType.Double;
                    break;
                case "D":
                    ret = DatabaseSuperDataType.Date;
                    break;
                case "L":
                    ret = DatabaseSuperDataType.Boolean;
                    break;
                case "M":
                    ret = DatabaseSuperDataType.Text;
                    break;
                default:
                    throw new Exception("Unexpected dBase field type: '" + dbfField + "'");
            }

            return ret;
        }

        #endregion

        #region Jet

        /// <summary>
        /// The Jet SQL type of Access, Excel and text (schema.ini) columns: BIT, BYTE, SHORT, LONG,
        /// CURRENCY, SINGLE, DOUBLE, DATETIME, LONGBINARY, MEMO for long text, and TEXT for the
        /// rest.
        /// </summary>
        private static string GetJetField(DatabaseSuperDataType type)
        {
            Type systemType = DatabaseDataTypes.DatabaseSuperDataTypeAsSystemType(type);
            if (systemType == typeof(bool)) return "BIT";
            if (systemType == typeof(byte)) return "BYTE";
            if (systemType == typeof(short)) return "SHORT";
            if (systemType == typeof(int)) return "LONG";
            if (systemType == typeof(decimal)) return "CURRENCY";
            if (systemType == typeof(float)) return "SINGLE";
            if (systemType == typeof(double) || systemType == typeof(long)) return "DOUBLE";
            if (systemType == typeof(DateTime)) return "DATETIME";
            if (systemType == typeof(byte[])) return "LONGBINARY";
            if (type == DatabaseSuperDataType.Text || type == DatabaseSuperDataType.NText || type == DatabaseSuperDataType.LongText || type == DatabaseSuperDataType.LongVarChar || type == DatabaseSuperDataType.LongVarWChar)
            {
                return "MEMO";
            }
            return "TEXT";
        }

        private static DatabaseSuperDataType JetFieldToSuperType(string jetField)
        {
            switch (jetField.Trim().ToUpperInvariant())
            {
                case "BIT": return DatabaseSuperDataType.Boolean;
                case "BYTE": return DatabaseSuperDataType.TinyInt;
                case "SHORT": return DatabaseSuperDataType.Int16;
                case "LONG": return DatabaseSuperDataType.Int32;
                case "CURRENCY": return DatabaseSuperDataType.Currency;
                case "SINGLE": return DatabaseSuperDataType.Single;
                case "DOUBLE": return DatabaseSuperDataType.Double;
                case "DATETIME": return DatabaseSuperDataType.DateTime;
                case "LONGBINARY": return DatabaseSuperDataType.LongVarBinary;
                case "MEMO": return DatabaseSuperDataType.Text;
                case "TEXT": return DatabaseSuperDataType.VarChar;
                default: throw new Exception("Unexpected Jet field type: '" + jetField + "'");
            }
        }

        #endregion
    }
}
