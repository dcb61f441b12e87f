using System;
using System.Data.OleDb;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters;
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.OleDb
{
    /// <summary>
    /// Converts between OleDbType, .NET runtime types and DatabaseSuperDataType. Any unmatched
    /// value throws rather than returning a default.
    /// </summary>
    public class OleDbTypeConverter : AbstractDataProviderTypeConverterManager
    {
        public OleDbTypeConverter()
        {
            this.DataProviderType = DataProviderType.OleDb;
        } 


        public override Type GetSystemType(object dbType)
        {
            Type type = null;

            // The cast throws InvalidCastException unless dbType is a boxed OleDbType, or a boxed
            // int since a boxed enum unboxes to its underlying type. A null dbType throws
            // NullReferenceException.
            OleDbType typedDbType = (OleDbType)dbType;
            
            switch (typedDbType)
            {
                case OleDbType.BigInt:
                    type = typeof(Int64);
                    break;
                case OleDbType.Binary:
                    type = typeof(Byte[]);
                    break;
                case OleDbType.Boolean:
                    type = typeof(Boolean);
                    break;
                case OleDbType.BSTR:
                    type = typeof(string);
                    break;
                case OleDbType.Char:
                    type = typeof(string);
                    break;
                case OleDbType.Currency:
                    type = typeof(Decimal);
                    break;
                case OleDbType.Date:
                    type = typeof(DateTime);
                    break;
                case OleDbType.DBDate:
                    type = typeof(DateTime);
                    break;
                // DBTime maps to TimeSpan, not DateTime, unlike every other date and time
                // OleDbType here.
                case OleDbType.DBTime:
                    type = typeof(TimeSpan);
                    break;
                case OleDbType.DBTimeStamp:
                    type = typeof(DateTime);
                    break;
                case OleDbType.Decimal:
                    type = typeof(Decimal);
                    break;
                case OleDbType.Double:
                    type = typeof(double);
                    break;
                // Empty is the one case that returns null, so callers must handle a null Type.
                case OleDbType.Empty:
                    type = null;
                    break;
                // Error maps to Exception, which is not a column value type; callers building
                // columns from this should expect it.
                case OleDbType.Error:
                    type = typeof(Exception);
                    break;
                case OleDbType.Filetime:
                    type = typeof(DateTime);
                    break;
                case OleDbType.Guid:
                    type = typeof(Guid);
                    break;
                case OleDbType.IDispatch:
                    type = typeof(object);
                    break;
                case OleDbType.Integer:
                    type = typeof(int);
                    break;
                case OleDbType.IUnknown:
                    type = typeof(object);
                    break;
                case OleDbType.LongVarBinary:
                    type = typeof(byte[]);
                    break;
                case OleDbType.LongVarChar:
                    type = typeof(string);
                    break;
                case OleDbType.LongVarWChar:
                    type = typeof(string);
                    break;
                case OleDbType.Numeric:
                    type = typeof(decimal);
                    break;
                case OleDbType.PropVariant:
                    type = typeof(object);
                    break;
                case OleDbType.Single:
                    type = typeof(float);
                    break;
                case OleDbType.SmallInt:
                    type = typeof(short);
                    break;
                // TinyInt is signed, so it maps to sbyte; UnsignedTinyInt maps to byte.
                case OleDbType.TinyInt:
                    type = typeof(sbyte);
                    break;
                case OleDbType.UnsignedBigInt:
                    type = typeof(ulong);
                    break;
                case OleDbType.UnsignedInt:
                    type = typeof(uint);
                    break;
                case OleDbType.UnsignedSmallInt:
                    type = typeof(ushort);
                    break;
                case OleDbType.UnsignedTinyInt:
                    type = typeof(byte);
                    break;
                case OleDbType.VarBinary:
                    type = typeof(byte[]);
                    break;
                case OleDbType.VarChar:
                    type = typeof(string);
                    break;
                case OleDbType.Variant:
                    type = typeof(object);
                    break;
                case OleDbType.VarNumeric:
                    type = typeof(decimal);
                    break;
                case OleDbType.VarWChar:
                    type = typeof(string); ;
                    break;              
                case OleDbType.WChar:
                    type = typeof(string);
                    break;


                // Reached by an int cast to OleDbType that matches no member. The message shows
                // dbType as passed, so an int input prints its number.
                default:
                    throw new Exception("Unexpected type: " + dbType);
            }

            return type;
        }

        /// <summary>
        /// Mostly a one-to-one renaming. Integer maps to Int32 because the super type enum names
        /// 32-bit integers that way. FromDatabaseSuperDataType maps Int32 back to Integer, so that
        /// pair round-trips.
        /// </summary>
        public override DatabaseSuperDataType ToSuperType(object dbType)
        {
            DatabaseSuperDataType superDatabaseMonikerType;

            // Same cast rules as GetSystemType: dbType must be a boxed OleDbType or int, and null
            // throws.
            OleDbType typedDbType = (OleDbType)dbType;

            switch (typedDbType)
            {
                case OleDbType.BigInt:
                    superDatabaseMonikerType = DatabaseSuperDataType.BigInt;
                    break;
                case OleDbType.Binary:
                    superDatabaseMonikerType = DatabaseSuperDataType.Binary;
                    break;
                case OleDbType.Boolean:
                    superDatabaseMonikerType = DatabaseSuperDataType.Boolean;
                    break;
                case OleDbType.BSTR:
                    superDatabaseMonikerType = DatabaseSuperDataType.BSTR;
                    break;
                case OleDbType.Char:
                    superDatabaseMonikerType = DatabaseSuperDataType.Char;
                    break;
                case OleDbType.Currency:
                    superDatabaseMonikerType = DatabaseSuperDataType.Currency;
                    break;
                case OleDbType.Date:
                    superDatabaseMonikerType = DatabaseSuperDataType.Date;
                    break;
                case OleDbType.DBDate:
                    superDatabaseMonikerType = DatabaseSuperDataType.DBDate;
                    break;
                case OleDbType.DBTime:
                    superDatabaseMonikerType = DatabaseSuperDataType.DBTime;
                    break;
                case OleDbType.DBTimeStamp:
                    superDatabaseMonikerType = DatabaseSuperDataType.DBTimeStamp;
                    break;
                case OleDbType.Decimal:
                    superDatabaseMonikerType = DatabaseSuperDataType.Decimal;
                    break;
                case OleDbType.Double:
                    superDatabaseMonikerType = DatabaseSuperDataType.Double;
                    break;
                case OleDbType.Empty:
                    superDatabaseMonikerType = DatabaseSuperDataType.Empty;
                    break;
                case OleDbType.Error:
                    superDatabaseMonikerType = DatabaseSuperDataType.Error;
                    break;
                case OleDbType.Filetime:
                    superDatabaseMonikerType = DatabaseSuperDataType.Filetime;
                    break;
                case OleDbType.Guid:
                    superDatabaseMonikerType = DatabaseSuperDataType.Guid;
                    break;
                case OleDbType.IDispatch:
                    superDatabaseMonikerType = DatabaseSuperDataType.IDispatch;
                    break;
                case OleDbType.Integer:
                    superDatabaseMonikerType = DatabaseSuperDataType.Int32;
                    break;
                case OleDbType.IUnknown:
                    superDatabaseMonikerType = DatabaseSuperDataType.IUnknown;
                    break;
                case OleDbType.LongVarBinary:
                    superDatabaseMonikerType = DatabaseSuperDataType.LongVarBinary;
                    break;
                case OleDbType.LongVarChar:
                    superDatabaseMonikerType = DatabaseSuperDataType.LongVarChar;
                    break;
                case OleDbType.LongVarWChar:
                    superDatabaseMonikerType = DatabaseSuperDataType.LongVarWChar;
                    break;
                case OleDbType.Numeric:
                    superDatabaseMonikerType = DatabaseSuperDataType.Numeric;
                    break;
                case OleDbType.PropVariant:
                    superDatabaseMonikerType = DatabaseSuperDataType.PropVariant;
                    break;
                case OleDbType.Single:
                    superDatabaseMonikerType = DatabaseSuperDataType.Single;
                    break;
                case OleDbType.SmallInt:
                    superDatabaseMonikerType = DatabaseSuperDataType.SmallInt;
                    break;
                case OleDbType.TinyInt:
                    superDatabaseMonikerType = DatabaseSuperDataType.TinyInt;
                    break;
                case OleDbType.UnsignedBigInt:
                    superDatabaseMonikerType = DatabaseSuperDataType.UnsignedBigInt;
                    break;
                case OleDbType.UnsignedInt:
                    superDatabaseMonikerType = DatabaseSuperDataType.UnsignedInt;
                    break;
                case OleDbType.UnsignedSmallInt:
                    superDatabaseMonikerType = DatabaseSuperDataType.UnsignedSmallInt;
                    break;
                case OleDbType.UnsignedTinyInt:
                    superDatabaseMonikerType = DatabaseSuperDataType.UnsignedTinyInt;
                    break;
                case OleDbType.VarBinary:
                    superDatabaseMonikerType = DatabaseSuperDataType.VarBinary;
                    break;
                case OleDbType.VarChar:
                    superDatabaseMonikerType = DatabaseSuperDataType.VarChar;
                    break;
                case OleDbType.Variant:
                    superDatabaseMonikerType = DatabaseSuperDataType.Variant;
                    break;
                case OleDbType.VarNumeric:
                    superDatabaseMonikerType = DatabaseSuperDataType.VarNumeric;
                    break;
                case OleDbType.VarWChar:
                    superDatabaseMonikerType = DatabaseSuperDataType.VarWChar;
                    break;
                case OleDbType.WChar:
                    superDatabaseMonikerType = DatabaseSuperDataType.WChar;
                    break;


                default:
                    throw new Exception("Unexpected type: " + dbType);
            }

            return superDatabaseMonikerType;


        }

        /// <summary>
        /// Maps a super type to the closest OleDbType, returned boxed as object. Many super types
        /// fold onto one OleDbType, so this is not the inverse of ToSuperType. For example, both
        /// Money and Float come back as Decimal, and ToSuperType then gives Decimal for both.
        /// </summary>
        public override object FromDatabaseSuperDataType(DatabaseSuperDataType type)
        {
            // This initial value is never returned: every case assigns leadType and the default
            // throws.
            OleDbType leadType = OleDbType.WChar;

            switch (type)
            {

                case DatabaseSuperDataType.BigInt: leadType = OleDbType.BigInt;
                    break;

                case DatabaseSuperDataType.Binary: leadType = OleDbType.Binary;
                    break;

                case DatabaseSuperDataType.Bit: leadType = OleDbType.Boolean;
                    break;

                case DatabaseSuperDataType.Blob:leadType = OleDbType.VarBinary;
                    break;

                case DatabaseSuperDataType.Boolean: leadType = OleDbType.Boolean;
                    break;

                case DatabaseSuperDataType.BSTR: leadType = OleDbType.BSTR;
                    break;

                case DatabaseSuperDataType.Char: leadType = OleDbType.Char;
                    break;

                case DatabaseSuperDataType.Counter:leadType = OleDbType.Integer;
                    break;

                case DatabaseSuperDataType.Currency: leadType = OleDbType.Currency;
                    break;

                case DatabaseSuperDataType.Date: leadType = OleDbType.Date;
                    break;

                // DateTime and DateTime2 are not OleDB types but because OleDb simulate other databases a guess is made here
                case DatabaseSuperDataType.DateTime: leadType = OleDbType.DBTimeStamp;
                    break;

                case DatabaseSuperDataType.DateTime2: leadType = OleDbType.DBTimeStamp;
                    break;

               // DateTimeOffset is not an OleDB types but because OleDb simulate other databases a guess is made here
                case DatabaseSuperDataType.DateTimeOffset:leadType = OleDbType.DBTime;
                    break;

                case DatabaseSuperDataType.DBDate: leadType = OleDbType.DBDate;
                    break;

                case DatabaseSuperDataType.DBTime: leadType = OleDbType.DBTime;
                    break;

                case DatabaseSuperDataType.DBTimeStamp: leadType = OleDbType.DBTimeStamp;
                    break;

                case DatabaseSuperDataType.Decimal: leadType = OleDbType.Decimal;
                    break;

                case DatabaseSuperDataType.Double: leadType = OleDbType.Double;
                    break;

                case DatabaseSuperDataType.Empty: leadType = OleDbType.Empty;
                    break;

                case DatabaseSuperDataType.Error: leadType = OleDbType.Error;
                    break;

                case DatabaseSuperDataType.Filetime: leadType = OleDbType.Filetime;
                    break;

                // Float is not a OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Float: leadType = OleDbType.Decimal;
                    break;

                // Geometry is not a OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Geometry: leadType = OleDbType.VarChar;
                    break;

                case DatabaseSuperDataType.Guid: leadType = OleDbType.Guid;
                    break;

                case DatabaseSuperDataType.IDispatch: leadType = OleDbType.IDispatch;
                    break;

                // Image is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Image: leadType = OleDbType.VarBinary;
                    break;

                // Int is not a OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Int16: leadType = OleDbType.SmallInt;
                    break;

                // Int24 is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Int24: leadType = OleDbType.SmallInt;
                    break;

                // Int32 is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Int32: leadType = OleDbType.Integer;
                    break;

                // Int64 is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Int64: leadType = OleDbType.BigInt;
                    break;

                case DatabaseSuperDataType.IUnknown: leadType = OleDbType.IUnknown;
                    break;

                // Long is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Long: leadType = OleDbType.Integer;
                    break;

                // LongBinary is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.LongBinary: leadType = OleDbType.LongVarBinary;
                    break;

                // LongText is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.LongText: leadType = OleDbType.LongVarChar;
                    break;

                case DatabaseSuperDataType.LongVarBinary: leadType = OleDbType.LongVarBinary;
                    break;

                case DatabaseSuperDataType.LongVarChar: leadType = OleDbType.LongVarChar;
                    break;

                case DatabaseSuperDataType.LongVarWChar: leadType = OleDbType.LongVarWChar;
                    break;


                // MediumBlob is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.MediumBlob: leadType = OleDbType.VarBinary;
                    break;

                // Money is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Money: leadType = OleDbType.Decimal;
                    break;

                // NChar is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.NChar: leadType = OleDbType.VarChar;
                    break;

                // NewDate is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Newdate: leadType = OleDbType.Date;
                    break;

                // NewDecimal is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.NewDecimal: leadType = OleDbType.Decimal;
                    break;

                // NText is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.NText: leadType = OleDbType.VarChar;
                    break;

                case DatabaseSuperDataType.Numeric: leadType = OleDbType.Numeric;
                    break;

                // NVarChar is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.NVarChar: leadType = OleDbType.VarChar;
                    break;

                case DatabaseSuperDataType.PropVariant: leadType = OleDbType.PropVariant;
                    break;

                // Real is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Real: leadType = OleDbType.Decimal;
                    break;

                // Set is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Set: leadType = OleDbType.Binary;
                    break;

                // Short is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Short: leadType = OleDbType.SmallInt;
                    break;

                case DatabaseSuperDataType.Single: leadType = OleDbType.Single;
                    break;

                // SmallDateTime is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.SmallDateTime: leadType = OleDbType.DBDate;
                    break;

                // SmallInt is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.SmallInt: leadType = OleDbType.SmallInt;
                    break;

                // SmallMoney is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.SmallMoney: leadType = OleDbType.Decimal;
                    break;

                // String is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.String: leadType = OleDbType.VarChar;
                    break;

                // Structured is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Structured: leadType = OleDbType.Binary;
                    break;

                // Text is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Text: leadType = OleDbType.VarChar;
                    break;

                // Time is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Time: leadType = OleDbType.DBTime;
                    break;

                // Timestamp is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Timestamp: leadType = OleDbType.DBTimeStamp;
                    break;

                // TinyBlob is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.TinyBlob: leadType = OleDbType.VarBinary;
                    break;

                // TinyInt is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.TinyInt: leadType = OleDbType.TinyInt;
                    break;

                // TinyText is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.TinyText: leadType = OleDbType.VarChar;
                    break;

                // UByte is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.UByte: leadType = OleDbType.Binary;
                    break;

                // Udt is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Udt: leadType = OleDbType.VarChar;
                    break;

                // UInt16 is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.UInt16: leadType = OleDbType.UnsignedSmallInt;
                    break;

                // UInt24 is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.UInt24: leadType = OleDbType.UnsignedSmallInt;
                    break;

                // UInt32 is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.UInt32: leadType = OleDbType.UnsignedInt;
                    break;

                // UInt64 is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.UInt64: leadType = OleDbType.UnsignedBigInt;
                    break;

                // UniqueIdentifier is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.UniqueIdentifier: leadType = OleDbType.Guid;
                    break;

                case DatabaseSuperDataType.UnsignedBigInt: leadType = OleDbType.UnsignedBigInt;
                    break;

                case DatabaseSuperDataType.UnsignedInt: leadType = OleDbType.UnsignedInt;
                    break;

                case DatabaseSuperDataType.UnsignedSmallInt: leadType = OleDbType.UnsignedSmallInt;
                    break;

                case DatabaseSuperDataType.UnsignedTinyInt: leadType = OleDbType.UnsignedTinyInt;
                    break;

                case DatabaseSuperDataType.VarBinary: leadType = OleDbType.VarBinary;
                    break;

                case DatabaseSuperDataType.VarChar: leadType = OleDbType.VarChar;
                    break;

                case DatabaseSuperDataType.Variant: leadType = OleDbType.Variant;
                    break;

                case DatabaseSuperDataType.VarNumeric: leadType = OleDbType.VarNumeric;
                    break;

                case DatabaseSuperDataType.VarString: leadType = OleDbType.VarWChar;
                    break;

                case DatabaseSuperDataType.VarWChar: leadType = OleDbType.VarWChar;
                    break;

                case DatabaseSuperDataType.WChar: leadType = OleDbType.WChar;
                    break;

                // XML is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Xml: leadType = OleDbType.VarChar;
                    break;

                // Year is not an OleDbType but because OleDb simulates other databases a guess is made here
                case DatabaseSuperDataType.Year: leadType = OleDbType.Integer;
                    break;


                // Any super type without a case lands here. Adding a member to
                // DatabaseSuperDataType needs a case here, or this method throws for it.
                default:
                    throw new Exception("Unexpected or unimplemented DatabaseSuperDataType: " + type);

            }



            return leadType;
        }

        /// <summary>
        /// String-based conversion is not implemented for OLE DB; any call throws
        /// NotImplementedException.
        /// </summary>
        public override Type ToSystemTypeFromDbTypeString(string dbTypeString)
        {

            throw new NotImplementedException("See SqlServerTypeConverter for example implementation");

        }

        /// <summary>
        /// Same as ToSystemTypeFromDbTypeString: any call throws NotImplementedException.
        /// </summary>
        public override DatabaseSuperDataType ToSuperTypeFromdbTypeString(string dbTypeString)
        {

            throw new NotImplementedException("See SqlServerTypeConverter for example implementation");

        }
    }
}
