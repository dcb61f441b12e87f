using System;
using System.Data;
using Microsoft.SqlServer.Types;

namespace VALREREL.ZenneLor.Common.Databases.TypeConverters
{
    /// <summary>
    /// Database-neutral facts about DatabaseSuperDataType: the .NET type that holds its values, the
    /// super type of a .NET type, its name as text, the value used in place of a missing one, and
    /// whether it holds text.
    /// </summary>
    public static class DatabaseDataTypes
    {
        #region Public Methods

        /// <summary>
        /// The .NET type that holds values of the given super type. Types named after SQL Server
        /// types get the type SqlClient uses for them, so Timestamp (rowversion) is byte[], Time is
        /// TimeSpan and TinyInt is byte. Char is a character column, so it gives string.
        /// </summary>
        public static Type DatabaseSuperDataTypeAsSystemType(DatabaseSuperDataType type)
        {
            Type systemType = null;

            switch (type)
            {
                case DatabaseSuperDataType.Empty:
                    systemType = typeof(object);
                    break;
                case DatabaseSuperDataType.BigInt:
                    systemType = typeof(Int64);
                    break;
                case DatabaseSuperDataType.Binary:
                    systemType = typeof(Byte[]);
                    break;
                case DatabaseSuperDataType.Bit:
                    systemType = typeof(Boolean);
                    break;
                case DatabaseSuperDataType.Blob:
                    systemType = typeof(Byte[]);
                    break;
                case DatabaseSuperDataType.Boolean:
                    systemType = typeof(Boolean);
                    break;
                case DatabaseSuperDataType.BSTR:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.Char:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.Counter:
                    systemType = typeof(Int32);
                    break;
                case DatabaseSuperDataType.Currency:
                    systemType = typeof(Decimal);
                    break;
                case DatabaseSuperDataType.Date:
                    systemType = typeof(DateTime);
                    break;
                case DatabaseSuperDataType.DateTime:
                    systemType = typeof(DateTime);
                    break;
                case DatabaseSuperDataType.DateTime2:
                    systemType = typeof(DateTime);
                    break;
                case DatabaseSuperDataType.DateTimeOffset:
                    systemType = typeof(DateTimeOffset);
                    break;
                case DatabaseSuperDataType.DBDate:
                    systemType = typeof(DateTime);
                    break;
                case DatabaseSuperDataType.DBTime:
                    systemType = typeof(TimeSpan);
                    break;
                case DatabaseSuperDataType.DBTimeStamp:
                    systemType = typeof(DateTime);
                    break;
                case DatabaseSuperDataType.Decimal:
                    systemType = typeof(Decimal);
                    break;
                case DatabaseSuperDataType.Double:
                    systemType = typeof(Double);
                    break;
                // An OLE DB error value is a 32-bit status code.
                case DatabaseSuperDataType.Error:
                    systemType = typeof(Int32);
                    break;
                case DatabaseSuperDataType.Filetime:
                    systemType = typeof(DateTime);
                    break;
                // Float is the SQL float, an 8-byte floating point number.
                case DatabaseSuperDataType.Float:
                    systemType = typeof(Double);
                    break;
                case DatabaseSuperDataType.Geography:
                    systemType = typeof(SqlGeography);
                    break;
                case DatabaseSuperDataType.Geometry:
                    systemType = typeof(SqlGeometry);
                    break;
                case DatabaseSuperDataType.Guid:
                    systemType = typeof(Guid);
                    break;
                case DatabaseSuperDataType.IDispatch:
                    systemType = typeof(object);
                    break;
                case DatabaseSuperDataType.Image:
                    systemType = typeof(Byte[]);
                    break;
                case DatabaseSuperDataType.Int16:
                    systemType = typeof(Int16);
                    break;
                case DatabaseSuperDataType.Int24:
                    systemType = typeof(Int32);
                    break;
                case DatabaseSuperDataType.Int32:
                    systemType = typeof(Int32);
                    break;
                case DatabaseSuperDataType.Int64:
                    systemType = typeof(Int64);
                    break;
                case DatabaseSuperDataType.IUnknown:
                    systemType = typeof(object);
                    break;
                case DatabaseSuperDataType.Long:
                    systemType = typeof(Int32);
                    break;
                case DatabaseSuperDataType.LongBinary:
                    systemType = typeof(Byte[]);
                    break;
                case DatabaseSuperDataType.LongText:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.LongVarBinary:
                    systemType = typeof(Byte[]);
                    break;
                case DatabaseSuperDataType.LongVarChar:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.LongVarWChar:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.MediumBlob:
                    systemType = typeof(Byte[]);
                    break;
                case DatabaseSuperDataType.Money:
                    systemType = typeof(Decimal);
                    break;
                case DatabaseSuperDataType.NChar:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.Newdate:
                    systemType = typeof(DateTime);
                    break;
                case DatabaseSuperDataType.NewDecimal:
                    systemType = typeof(Decimal);
                    break;
                case DatabaseSuperDataType.NText:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.Numeric:
                    systemType = typeof(Decimal);
                    break;
                case DatabaseSuperDataType.NVarChar:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.PropVariant:
                    systemType = typeof(object);
                    break;
                case DatabaseSuperDataType.Real:
                    systemType = typeof(Single);
                    break;
                // A MySQL SET value is the text of its chosen members, separated by commas.
                case DatabaseSuperDataType.Set:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.Short:
                    systemType = typeof(Int16);
                    break;
                case DatabaseSuperDataType.Single:
                    systemType = typeof(Single);
                    break;
                case DatabaseSuperDataType.SmallDateTime:
                    systemType = typeof(DateTime);
                    break;
                case DatabaseSuperDataType.SmallInt:
                    systemType = typeof(Int16);
                    break;
                case DatabaseSuperDataType.SmallMoney:
                    systemType = typeof(Decimal);
                    break;
                case DatabaseSuperDataType.String:
                    systemType = typeof(String);
                    break;
                // A table-valued parameter.
                case DatabaseSuperDataType.Structured:
                    systemType = typeof(DataTable);
                    break;
                case DatabaseSuperDataType.Text:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.Time:
                    systemType = typeof(TimeSpan);
                    break;
                // SQL Server and ODBC timestamp is the binary row version, not a date.
                case DatabaseSuperDataType.Timestamp:
                    systemType = typeof(Byte[]);
                    break;
                case DatabaseSuperDataType.TinyBlob:
                    systemType = typeof(Byte[]);
                    break;
                case DatabaseSuperDataType.TinyInt:
                    systemType = typeof(Byte);
                    break;
                case DatabaseSuperDataType.TinyText:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.UByte:
                    systemType = typeof(Byte);
                    break;
                case DatabaseSuperDataType.Udt:
                    systemType = typeof(object);
                    break;
                case DatabaseSuperDataType.UInt16:
                    systemType = typeof(UInt16);
                    break;
                case DatabaseSuperDataType.UInt24:
                    systemType = typeof(UInt32);
                    break;
                case DatabaseSuperDataType.UInt32:
                    systemType = typeof(UInt32);
                    break;
                case DatabaseSuperDataType.UInt64:
                    systemType = typeof(UInt64);
                    break;
                case DatabaseSuperDataType.UniqueIdentifier:
                    systemType = typeof(Guid);
                    break;
                case DatabaseSuperDataType.UnsignedBigInt:
                    systemType = typeof(UInt64);
                    break;
                case DatabaseSuperDataType.UnsignedInt:
                    systemType = typeof(UInt32);
                    break;
                case DatabaseSuperDataType.UnsignedSmallInt:
                    systemType = typeof(UInt16);
                    break;
                case DatabaseSuperDataType.UnsignedTinyInt:
                    systemType = typeof(Byte);
                    break;
                case DatabaseSuperDataType.VarBinary:
                    systemType = typeof(Byte[]);
                    break;
                case DatabaseSuperDataType.VarChar:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.Variant:
                    systemType = typeof(object);
                    break;
                case DatabaseSuperDataType.VarNumeric:
                    systemType = typeof(Decimal);
                    break;
                case DatabaseSuperDataType.VarString:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.VarWChar:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.WChar:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.Xml:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.Year:
                    systemType = typeof(Int32);
                    break;
                default:
                    throw new Exception("Unexpected or unimplemented DatabaseSuperDataType: " + type);
            }

            return systemType;
        }

        /// <summary>
        /// Parses a member name, ignoring case and surrounding blanks, so "double" and " Double "
        /// both give Double. Numbers and unknown names throw.
        /// </summary>
        public static DatabaseSuperDataType DatabaseSuperDataTypeFromString(string typeString)
        {
            if (typeString == null)
            {
                throw new ArgumentNullException("typeString");
            }

            string name = typeString.Trim();
            foreach (string memberName in Enum.GetNames(typeof(DatabaseSuperDataType)))
            {
                if (String.Compare(memberName, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return (DatabaseSuperDataType)Enum.Parse(typeof(DatabaseSuperDataType), memberName);
                }
            }

            throw new Exception("Unexpected DatabaseSuperDataType name: '" + typeString + "'");
        }

        /// <summary>
        /// The super type for a .NET type, such as a DataColumn's DataType; a Nullable type gives
        /// the super type of its underlying type. DatabaseSuperDataTypeAsSystemType gives the same
        /// type back, except that char gives Char (a string column) and sbyte is widened to Int16.
        /// Any other type throws.
        /// </summary>
        public static DatabaseSuperDataType FromSystemType(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            Type underlyingType = Nullable.GetUnderlyingType(type);
            if (underlyingType != null)
            {
                type = underlyingType;
            }

            DatabaseSuperDataType superType;

            if (type == typeof(Boolean))
            {
                superType = DatabaseSuperDataType.Boolean;
            }
            else if (type == typeof(Byte))
            {
                superType = DatabaseSuperDataType.TinyInt;
            }
            else if (type == typeof(SByte))
            {
                superType = DatabaseSuperDataType.Int16;
            }
            else if (type == typeof(Int16))
            {
                superType = DatabaseSuperDataType.Int16;
            }
            else if (type == typeof(UInt16))
            {
                superType = DatabaseSuperDataType.UInt16;
            }
            else if (type == typeof(Int32))
            {
                superType = DatabaseSuperDataType.Int32;
            }
            else if (type == typeof(UInt32))
            {
                superType = DatabaseSuperDataType.UInt32;
            }
            else if (type == typeof(Int64))
            {
                superType = DatabaseSuperDataType.Int64;
            }
            else if (type == typeof(UInt64))
            {
                superType = DatabaseSuperDataType.UInt64;
            }
            else if (type == typeof(Single))
            {
                superType = DatabaseSuperDataType.Single;
            }
            else if (type == typeof(Double))
            {
                superType = DatabaseSuperDataType.Double;
            }
            else if (type == typeof(Decimal))
            {
                superType = DatabaseSuperDataType.Decimal;
            }
            else if (type == typeof(DateTime))
            {
                superType = DatabaseSuperDataType.DateTime;
            }
            else if (type == typeof(DateTimeOffset))
            {
                superType = DatabaseSuperDataType.DateTimeOffset;
            }
            else if (type == typeof(TimeSpan))
            {
                superType = DatabaseSuperDataType.Time;
            }
            else if (type == typeof(String))
            {
                superType = DatabaseSuperDataType.String;
            }
            else if (type == typeof(Char))
            {
                superType = DatabaseSuperDataType.Char;
            }
            else if (type == typeof(Guid))
            {
                superType = DatabaseSuperDataType.Guid;
            }
            else if (type == typeof(Byte[]))
            {
                superType = DatabaseSuperDataType.VarBinary;
            }
            else if (type == typeof(SqlGeography))
            {
                superType = DatabaseSuperDataType.Geography;
            }
            else if (type == typeof(SqlGeometry))
            {
                superType = DatabaseSuperDataType.Geometry;
            }
            else if (type == typeof(object))
            {
                superType = DatabaseSuperDataType.Variant;
            }
            else
            {
                throw new Exception("Unexpected type: " + type);
            }

            return superType;
        }

        /// <summary>
        /// The value to store when none is given: an empty string for text, an empty byte array for
        /// binary, and zero, false or Guid.Empty for the other value types. Dates and times have no
        /// empty value (DateTime.MinValue is out of range for a SQL Server datetime), so they, like
        /// object-valued types, give DBNull.Value.
        /// </summary>
        public static object GetTypeDefaultValue(DatabaseSuperDataType type)
        {
            object ret;
            Type systemType = DatabaseSuperDataTypeAsSystemType(type);

            if (systemType == typeof(String))
            {
                ret = String.Empty;
            }
            else if (systemType == typeof(Byte[]))
            {
                ret = new byte[0];
            }
            else if (systemType == typeof(DateTime) || systemType == typeof(DateTimeOffset) || systemType == typeof(TimeSpan))
            {
                ret = DBNull.Value;
            }
            else if (systemType.IsValueType)
            {
                ret = Activator.CreateInstance(systemType);
            }
            else
            {
                ret = DBNull.Value;
            }

            return ret;
        }

        /// <summary>
        /// True for the super types whose values are text, that is those held in a string.
        /// </summary>
        public static bool IsTextType(DatabaseSuperDataType type)
        {
            return DatabaseSuperDataTypeAsSystemType(type) == typeof(String);
        }

        #endregion
    }
}
