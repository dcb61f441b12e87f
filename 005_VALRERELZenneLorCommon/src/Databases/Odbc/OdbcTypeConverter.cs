/*
 * Translates between ODBC column types and the program's DatabaseSuperDataType using three
 * switches. GetSystemType maps a boxed OdbcType to the .NET type its values take. ToSuperType maps
 * it to the super type of the same name. FromDatabaseSuperDataType maps a super type back to a
 * boxed OdbcType, folding super types with no ODBC counterpart onto a close type or onto Text. The
 * class declares no fields and its methods do not call each other, so each conversion stands
 * alone.
 */
using System;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Core.Databases;
using System.Data.Odbc;

using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;



namespace VALREREL.ZenneLor.Common.Databases.Odbc
{
	public class OdbcTypeConverter : AbstractDataProviderTypeConverterManager
	{

		public OdbcTypeConverter()
		{
		}

		public OdbcTypeConverter(DatabaseType databaseType)
		{
		}

		/// <summary>
		/// Returns the CLR type for an ODBC column type. dbType must hold an OdbcType, because the
		/// first step unboxes it: null throws NullReferenceException, and a boxed string throws
		/// InvalidCastException before the switch runs. Several ODBC types share a result, so the
		/// mapping cannot be reversed. Char, NChar, NText, NVarChar, Text and VarChar all give
		/// String.
		/// </summary>
		public override Type GetSystemType(object dbType)
        {
            // Each case below either assigns type or throws, so null is never returned.
            Type type = null;

            OdbcType _type = (OdbcType)dbType;
            switch (_type)
            {
                case OdbcType.BigInt:
                    type = typeof(System.Int64);
                    break;

                case OdbcType.Binary:
                    // Binary, Image and VarBinary all give byte[], so the returned type cannot
                    // tell these three apart.
                    type = typeof(System.Byte[]);
                    break;

                case OdbcType.Bit:
                    type = typeof(System.Boolean);
                    break;

                case OdbcType.Char:
                    type = typeof(System.String);
                    break;

                case OdbcType.Date:
                    // Date and DateTime both give DateTime, as do SmallDateTime and Time further
                    // down. The returned type does not record whether only the date part or only
                    // the time part is meaningful.
                    type = typeof(DateTime);          
                    break;

                case OdbcType.DateTime:
                    type = typeof(DateTime);             
                    break;

                // Decimal and Numeric both map to System.Decimal.
                case OdbcType.Decimal:
                    type = typeof(System.Decimal);
                    break;

                case OdbcType.Double:
                    type = typeof(System.Double);
                    break;

                case OdbcType.Image:
                    type = typeof(System.Byte[]);
                    break;

                case OdbcType.Int:
                    type = typeof(System.Int32);
                    break;

                case OdbcType.NChar:
                    type = typeof(System.String);
                    break;


                case OdbcType.NText:
                    type = typeof(System.String);
                    break;

                case OdbcType.Numeric:
                    type = typeof(System.Decimal);
                    break;

                case OdbcType.NVarChar:
                    type = typeof(System.String);
                    break;

                case OdbcType.Real:
                    // Real maps to the 4-byte Single, while Double maps to the 8-byte Double.
                    type = typeof(System.Single);
                    break;

                case OdbcType.SmallDateTime:
                    type = typeof(System.DateTime);
                    break;

                case OdbcType.SmallInt:
                    // SmallInt gives Int16, and TinyInt further down gives Byte, which is unsigned
                    // and holds 0 to 255.
                    type = typeof(System.Int16);
                    break;

                case OdbcType.Text:
                    type = typeof(System.String);
                    break;

                case OdbcType.Time:
                    type = typeof(System.DateTime);
                    break;

                case OdbcType.Timestamp:
                    // Timestamp gives byte[], not DateTime, so a Timestamp column is treated as
                    // binary data here.
                    type = typeof(System.Byte[]);
                    break;

                case OdbcType.TinyInt:
                    type = typeof(System.Byte);
                    break;

                case OdbcType.UniqueIdentifier:
                    type = typeof(System.Guid);
                    break;

                case OdbcType.VarBinary:
                    type = typeof(System.Byte[]);
                    break;

                case OdbcType.VarChar:
                    type = typeof(System.String);
                    break;

                default:
                    // Reached only for a value that no case names, for example an integer cast to
                    // OdbcType. The message shows the value as the enum prints it, which for an
                    // unnamed value is just its number.
                    throw new Exception("Unexpected type: " + _type);
            }

			return type;
		}

		/// <summary>
		/// Maps an OdbcType to the DatabaseSuperDataType of the same name. The one renamed case is
		/// Int, which becomes Int32. Every OdbcType listed here is also handled by
		/// FromDatabaseSuperDataType, and that method sends each of these super types back to the
		/// OdbcType it came from. So OdbcType to super type to OdbcType always returns the starting
		/// value.
		/// </summary>
		public override DatabaseSuperDataType ToSuperType(object dbType)
		{
            DatabaseSuperDataType rtype;
            // Same unboxing as in GetSystemType: dbType must be a boxed OdbcType, or the cast
            // throws before the switch.
            OdbcType _type = (OdbcType)dbType;
            switch (_type)
            {
                case OdbcType.BigInt:
                    rtype = DatabaseSuperDataType.BigInt;
                    break;
                case OdbcType.Binary:
                    rtype = DatabaseSuperDataType.Binary;
                      break;
                case OdbcType.Bit:
                    rtype = DatabaseSuperDataType.Bit;
                       break;
                case OdbcType.Char:
                    rtype = DatabaseSuperDataType.Char;
                      break;
                case OdbcType.Date:
                    rtype = DatabaseSuperDataType.Date;
                    break;
                case OdbcType.DateTime:
                    rtype = DatabaseSuperDataType.DateTime;
                    break;
                case OdbcType.Decimal:
                    rtype = DatabaseSuperDataType.Decimal;
                      break;
                case OdbcType.Double:
                   rtype = DatabaseSuperDataType.Double;
                    break;
                case OdbcType.Image:
                    rtype = DatabaseSuperDataType.Image;
                     break;
                case OdbcType.Int:
                     // Int becomes Int32, not Long or Counter, although FromDatabaseSuperDataType
                     // also maps those two to OdbcType.Int. So Long goes to Int and then to Int32,
                     // and Long is not recovered.
                     rtype = DatabaseSuperDataType.Int32;
                     break;
                case OdbcType.NChar:
                    rtype = DatabaseSuperDataType.NChar;
                    break;
                case OdbcType.NText:
                      rtype = DatabaseSuperDataType.NText;
                      break;
                case OdbcType.Numeric:
                     rtype = DatabaseSuperDataType.Numeric;
                     break;
                case OdbcType.NVarChar:
                     rtype = DatabaseSuperDataType.NVarChar;
                       break;
                case OdbcType.Real:
                     rtype = DatabaseSuperDataType.Real;
                       break;
                case OdbcType.SmallDateTime:
                     rtype = DatabaseSuperDataType.SmallDateTime;
                       break;
                case OdbcType.SmallInt:
                    rtype = DatabaseSuperDataType.SmallInt;
                     break;
                case OdbcType.Text:
                    rtype = DatabaseSuperDataType.Text;
                     break;
                case OdbcType.Time:
                    rtype = DatabaseSuperDataType.Time;
                    break;
                case OdbcType.Timestamp:
                    // Timestamp stays Timestamp as a super type, although GetSystemType gives
                    // byte[] for the same input.
                    rtype = DatabaseSuperDataType.Timestamp;
                    break;
                case OdbcType.TinyInt:
                    rtype = DatabaseSuperDataType.TinyInt;
                    break;
                case OdbcType.UniqueIdentifier:
                    rtype = DatabaseSuperDataType.UniqueIdentifier;
                    break;
                case OdbcType.VarBinary:
                    rtype = DatabaseSuperDataType.VarBinary;
                    break;
                case OdbcType.VarChar:
                    rtype = DatabaseSuperDataType.VarChar;
                    break;

                default:
                    // Only a value that names no OdbcType member listed above can reach this
                    // branch.
                    throw new Exception("Unexpected type: " + _type);
            }
         

			return rtype;
		}


		/// <summary>
		/// Chooses an OdbcType for a super type and returns it boxed, so the result can be passed
		/// straight to GetSystemType or ToSuperType. Many super types share a target, so the
		/// mapping is many-to-one. Going back through ToSuperType gives the shared name, for
		/// example Boolean to OdbcType.Bit to DatabaseSuperDataType.Bit.
		/// </summary>
		public override object FromDatabaseSuperDataType(DatabaseSuperDataType type)
        {
            OdbcType dbType = OdbcType.Text;
            switch (type)
            {

                case DatabaseSuperDataType.BigInt: 
                    dbType = OdbcType.BigInt; 
                    break;
                case DatabaseSuperDataType.Binary: 
                    dbType = OdbcType.Binary; 
                    break;
                case DatabaseSuperDataType.Bit: 
                    dbType = OdbcType.Bit; 
                    break;
                case DatabaseSuperDataType.Blob: 
                    // Blob, IDispatch, LongBinary, LongVarBinary, MediumBlob, Set and TinyBlob all
                    // become VarBinary. Binary and Image keep their own ODBC types.
                    dbType = OdbcType.VarBinary; 
                    break;
                case DatabaseSuperDataType.Boolean: 
                    dbType = OdbcType.Bit; 
                    break;
                case DatabaseSuperDataType.BSTR: 
                    dbType = OdbcType.NVarChar; 
                    break;
                case DatabaseSuperDataType.Char: 
                    dbType = OdbcType.Char; 
                    break;
                case DatabaseSuperDataType.Counter:
                    // Counter, Long, Year and Int32 all map to OdbcType.Int, the 32-bit integer
                    // type.
                    dbType = OdbcType.Int; 
                    break;
                case DatabaseSuperDataType.Currency: 
                    // Currency, Money, SmallMoney, NewDecimal and Single all become
                    // OdbcType.Decimal, alongside Decimal itself.
                    dbType = OdbcType.Decimal; 
                    break;
                case DatabaseSuperDataType.Date:
                    dbType = OdbcType.Date;
                    break;
                case DatabaseSuperDataType.DateTime:
                    dbType = OdbcType.DateTime;
                    break;
                case DatabaseSuperDataType.DateTime2:
                    // DateTime2, DateTimeOffset, Filetime and Newdate share OdbcType.DateTime. The
                    // offset part of DateTimeOffset therefore has no ODBC type of its own here.
                    dbType = OdbcType.DateTime;
                    break;
                case DatabaseSuperDataType.DateTimeOffset:
                    dbType = OdbcType.DateTime;
                    break;
                case DatabaseSuperDataType.DBDate:
                    // DBDate, DBTime and DBTimeStamp map onto Date, Time and Timestamp in the same
                    // order.
                    dbType = OdbcType.Date;
                    break;
                case DatabaseSuperDataType.DBTime:
                    dbType = OdbcType.Time;
                    break;
                case DatabaseSuperDataType.DBTimeStamp:
                    dbType = OdbcType.Timestamp;
                    break;
                case DatabaseSuperDataType.Decimal:
                    dbType = OdbcType.Decimal;
                    break;
                case DatabaseSuperDataType.Double:
                    dbType = OdbcType.Double;
                    break;
                case DatabaseSuperDataType.Empty:
                    // Empty and Error carry no data type of their own and are sent to Text.
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.Error:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.Filetime:
                    dbType = OdbcType.DateTime;
                    break;
                case DatabaseSuperDataType.Float:
                    // Float goes to Double, while Real keeps the 4-byte OdbcType.Real.
                    dbType = OdbcType.Double;
                    break;
                case DatabaseSuperDataType.Geometry:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.Guid:
                    dbType = OdbcType.UniqueIdentifier;
                    break;
                case DatabaseSuperDataType.IDispatch:
                    dbType = OdbcType.VarBinary;
                    break;
                case DatabaseSuperDataType.Image:
                    dbType = OdbcType.Image; 
                    break;
                case DatabaseSuperDataType.Int16:
                    dbType = OdbcType.SmallInt;
                    break;
                case DatabaseSuperDataType.Int24:
                    // Int24 maps to Text rather than to a numeric ODBC type. So do UByte, UInt16,
                    // UInt24, UInt32, UInt64 and the four Unsigned names. Geometry, IUnknown,
                    // PropVariant, Structured, Udt, Variant and Xml also go to Text.
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.Int32:
                    dbType = OdbcType.Int;
                    break;
                case DatabaseSuperDataType.Int64:
                    dbType = OdbcType.BigInt;
                    break;
                case DatabaseSuperDataType.IUnknown:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.Long:
                    dbType = OdbcType.Int;
                    break;
                case DatabaseSuperDataType.LongBinary:
                    dbType = OdbcType.VarBinary;
                    break;
                case DatabaseSuperDataType.LongText:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.LongVarBinary:
                    dbType = OdbcType.VarBinary;
                    break;
                case DatabaseSuperDataType.LongVarChar:
                    // Among the character types, LongVarChar, String, VarString and VarWChar map
                    // to NText. LongVarWChar and BSTR map to NVarChar, and WChar maps to NChar.
                    dbType = OdbcType.NText;
                    break;
                case DatabaseSuperDataType.LongVarWChar:
                    dbType = OdbcType.NVarChar;
                    break;
                case DatabaseSuperDataType.MediumBlob:
                    dbType = OdbcType.VarBinary;
                    break;
                case DatabaseSuperDataType.Money:
                    dbType = OdbcType.Decimal;
                    break;
                case DatabaseSuperDataType.NChar:
                    dbType = OdbcType.NChar;
                    break;
                case DatabaseSuperDataType.Newdate:
                    dbType = OdbcType.DateTime;
                    break;
                case DatabaseSuperDataType.NewDecimal:
                    dbType = OdbcType.Decimal;
                    break;
                case DatabaseSuperDataType.NText:
                    dbType = OdbcType.NText;
                    break;
                case DatabaseSuperDataType.Numeric:
                    dbType = OdbcType.Numeric;
                    break;
                case DatabaseSuperDataType.NVarChar:
                    dbType = OdbcType.NVarChar;
                    break;
                case DatabaseSuperDataType.PropVariant:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.Real:
                    dbType = OdbcType.Real;
                    break;
                case DatabaseSuperDataType.Set:
                    dbType = OdbcType.VarBinary;
                    break;
                case DatabaseSuperDataType.Short:
                    // Short, Int16 and SmallInt all give OdbcType.SmallInt.
                    dbType = OdbcType.SmallInt;
                    break;
                case DatabaseSuperDataType.Single:
                    dbType = OdbcType.Decimal;
                    break;
                case DatabaseSuperDataType.SmallDateTime:
                    dbType = OdbcType.SmallDateTime;
                    break;
                case DatabaseSuperDataType.SmallInt:
                    dbType = OdbcType.SmallInt;
                    break;
                case DatabaseSuperDataType.SmallMoney:
                    dbType = OdbcType.Decimal;
                    break;
                case DatabaseSuperDataType.String:
                    dbType = OdbcType.NText;
                    break;
                case DatabaseSuperDataType.Structured:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.Text:
                    dbType = OdbcType.Text; 
                    break;
                case DatabaseSuperDataType.Time:
                    dbType = OdbcType.Time;
                    break;
                case DatabaseSuperDataType.Timestamp:
                    dbType = OdbcType.Timestamp;
                    break;
                case DatabaseSuperDataType.TinyBlob:
                    dbType = OdbcType.VarBinary;
                    break;
                case DatabaseSuperDataType.TinyInt:
                    dbType = OdbcType.TinyInt;
                    break;
                case DatabaseSuperDataType.TinyText:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.UByte:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.Udt:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.UInt16:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.UInt24:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.UInt32:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.UInt64:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.UniqueIdentifier:
                    dbType = OdbcType.UniqueIdentifier;
                    break;
                case DatabaseSuperDataType.UnsignedBigInt:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.UnsignedInt:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.UnsignedSmallInt:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.UnsignedTinyInt:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.VarBinary:
                    dbType = OdbcType.VarBinary;
                    break;
                case DatabaseSuperDataType.VarChar:
                    dbType = OdbcType.VarChar;
                    break;
                case DatabaseSuperDataType.Variant:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.VarNumeric:
                    dbType = OdbcType.Numeric;
                    break;
                case DatabaseSuperDataType.VarString:
                    dbType = OdbcType.NText;
                    break;
                case DatabaseSuperDataType.VarWChar:
                    dbType = OdbcType.NText;
                    break;
                case DatabaseSuperDataType.WChar:
                    dbType = OdbcType.NChar;
                    break;
                case DatabaseSuperDataType.Xml:
                    dbType = OdbcType.Text;
                    break;
                case DatabaseSuperDataType.Year:
                    dbType = OdbcType.Int;
                    break;
                default:
                    // Any DatabaseSuperDataType value without a case above stops here with an
                    // exception, rather than defaulting to Text.
                    throw new Exception("Unexpected or unimplemented DatabaseSuperDataType: " + type);
            }
            // The OdbcType is boxed into object on return, so callers cast it back before using it
            // as an enum.
            return dbType;
        }

		public override Type ToSystemTypeFromDbTypeString(string dbTypeString)
		{
			throw new NotImplementedException("See SqlServerTypeConverter for example implementation");
		}

		public override DatabaseSuperDataType ToSuperTypeFromdbTypeString(string dbTypeString)
		{
			throw new NotImplementedException("See SqlServerTypeConverter for example implementation");
		}
	}
}
