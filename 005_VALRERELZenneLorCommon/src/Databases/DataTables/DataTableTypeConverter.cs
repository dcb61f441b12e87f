using System;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.Common.Databases.DataTables
{
    /// <summary>
    /// Maps between DataTable column types, which are plain System.Type values, and the shared
    /// DatabaseSuperDataType set, so DataTable sources can take part in the same conversions as
    /// real database providers.
    /// </summary>
    public class DataTableTypeConverter : AbstractDataProviderTypeConverterManager
    {
        public DataTableTypeConverter()
            : base()
        {
            DataProviderType = DataProviderType.DataTable;
        }

        /// <summary>
        /// For a DataTable the provider type is already a System.Type, so it is returned as is; any
        /// other object throws InvalidCastException.
        /// </summary>
        public override Type GetSystemType(object dbType)
        {
            return (Type)dbType;
        }

		/// <summary>
		/// Only the exact types listed below are accepted; derived types such as a Bitmap do not
		/// match typeof(Image), because the comparison is by equality and not by assignability.
		/// </summary>
		public override DatabaseSuperDataType ToSuperType(object dbType)
        {
            DatabaseSuperDataType superType;

            // Throws InvalidCastException if dbType is not a Type, and a null dbType reaches the
            // final else branch and throws there.
            Type type = (Type)dbType;

            if (type == typeof(Boolean))
            {
                superType = DatabaseSuperDataType.Boolean;
            }
            else if (type == typeof(Byte))
            {
                // A single Byte maps to Binary, while Byte[] maps to VarBinary, so a round trip
                // through FromDatabaseSuperDataType gives Byte back for Binary.
                superType = DatabaseSuperDataType.Binary;
            }
            else if (type == typeof(Byte[]))
            {
                superType = DatabaseSuperDataType.VarBinary;
            }
            else if (type == typeof(Char))
            {
                superType = DatabaseSuperDataType.Char;
            }
            else if (type == typeof(DateTime))
            {
                superType = DatabaseSuperDataType.DateTime;
            }
            else if (type == typeof(Decimal))
            {
                superType = DatabaseSuperDataType.Decimal;
            }
            else if (type == typeof(Double))
            {
                superType = DatabaseSuperDataType.Double;
            }
            else if (type == typeof(Guid))
            {
                superType = DatabaseSuperDataType.Guid;
            }
            else if (type == typeof(System.Drawing.Image))
            {
                superType = DatabaseSuperDataType.Image;
            }
            else if (type == typeof(Int16))
            {
                superType = DatabaseSuperDataType.Int16;
            }
            else if (type == typeof(Int32))
            {
                superType = DatabaseSuperDataType.Int32;
            }
            else if (type == typeof(Int64))
            {
                superType = DatabaseSuperDataType.Int64;
            }
            else if (type == typeof(Single))
            {
                superType = DatabaseSuperDataType.Single;
            }
            else if (type == typeof(String))
            {
                superType = DatabaseSuperDataType.String;
            }
            else if (type == typeof(Microsoft.SqlServer.Types.SqlGeography))
            {
                superType = DatabaseSuperDataType.Geography;
            }
            else if (type == typeof(Microsoft.SqlServer.Types.SqlGeometry))
            {
                // The reverse mapping turns Geometry into String, so a round trip changes
                // SqlGeometry into String, and Geography has no reverse case and throws.
                superType = DatabaseSuperDataType.Geometry;
            }
            else if (type == typeof(UInt16))
            {
                superType = DatabaseSuperDataType.UInt16;
            }
            else if (type == typeof(UInt32))
            {
                superType = DatabaseSuperDataType.UInt32;
            }
            else if (type == typeof(UInt64))
            {
                superType = DatabaseSuperDataType.UInt64;
            }
            else
            {
                // Every type not listed above fails here, including nullable wrappers such as
                // Nullable<int>, TimeSpan, DateTimeOffset and SByte.
                throw new Exception("Unexpected type: " + type);
            }

			return superType;
		}

		/// <summary>
		/// Returns a System.Type boxed as object. Many super types collapse onto one .NET type, so
		/// this mapping is not the inverse of ToSuperType; for example Float, Real and Money all
		/// become Decimal, and Date, Time and DateTimeOffset all become DateTime.
		/// </summary>
		public override object FromDatabaseSuperDataType(DatabaseSuperDataType type)
		{
            Type systemType = null;

            switch(type)
			{

                case DatabaseSuperDataType.BigInt :
                    systemType = typeof(Int64);
                    break;

                case DatabaseSuperDataType.Binary :
                    systemType = typeof(Byte);
                    break;

                case DatabaseSuperDataType.Bit :
                    systemType = typeof(Boolean);
                    break;

                case DatabaseSuperDataType.Blob:
                    systemType = typeof(Byte[]);
                    break;

                case DatabaseSuperDataType.Boolean:
                    systemType = typeof(Boolean);
                    break;

                case DatabaseSuperDataType.BSTR :
                    systemType = typeof(String);
                    break;

                case DatabaseSuperDataType.Char :
                    systemType = typeof(Char);
                    break;

                case DatabaseSuperDataType.Counter :
                    systemType = typeof(Int32);
                    break;

                case DatabaseSuperDataType.Currency :
                    systemType = typeof(Decimal);
                    break;

                case DatabaseSuperDataType.Date:
                    systemType = typeof(DateTime);
                    break;
                
                case DatabaseSuperDataType.DateTime:
                    systemType = typeof(DateTime);
                    break;

                // DateTime2, DateTimeOffset and the time-only kinds all become DateTime, so offset
                // information and sub-range precision are not represented in the returned type.
                case DatabaseSuperDataType.DateTime2:
                    systemType = typeof(DateTime);
                    break;

                case DatabaseSuperDataType.DateTimeOffset:
                    systemType = typeof(DateTime);
                    break;

                case DatabaseSuperDataType.DBDate :
                    systemType = typeof(DateTime);
                    break;

                case DatabaseSuperDataType.DBTime :
                    systemType = typeof(DateTime);
                    break;

                case DatabaseSuperDataType.DBTimeStamp :
                    systemType = typeof(DateTime);
                    break;

                case DatabaseSuperDataType.Decimal:
                    systemType = typeof(Decimal);
                    break;

                case DatabaseSuperDataType.Double :
                    systemType = typeof(Double);
                    break;

                case DatabaseSuperDataType.Empty :
                    systemType = typeof(String);
                    break;

                // Error maps to the Exception type itself, so a column of this kind expects
                // exception objects as values.
                case DatabaseSuperDataType.Error :
                    systemType = typeof(Exception);
                    break;

                case DatabaseSuperDataType.Filetime :
                    systemType = typeof(DateTime);
                    break;

                // Float and Real map to Decimal rather than Double, unlike the Double case above.
                case DatabaseSuperDataType.Float :
                    systemType = typeof(Decimal);
                    break;

                case DatabaseSuperDataType.Geometry:
                    systemType = typeof(String);
                    break;

                case DatabaseSuperDataType.Guid:
                    systemType = typeof(Guid);
                    break;

                case DatabaseSuperDataType.IDispatch :
                    systemType = typeof(object);
                    break;

                case DatabaseSuperDataType.Image:
                    systemType = typeof(System.Drawing.Image);
                    break;

                case DatabaseSuperDataType.Int16:
                    systemType = typeof(Int16);
                    break;

                // Int24 and UInt24 are widened to the 16-bit types, so values beyond the 16-bit
                // range do not fit the returned type.
                case DatabaseSuperDataType.Int24:
                    systemType = typeof(Int16);
                    break;

                case DatabaseSuperDataType.Int32:
                    systemType = typeof(Int32);
                    break;

                case DatabaseSuperDataType.Int64:
                    systemType = typeof(Int64);
                    break;

                case DatabaseSuperDataType.IUnknown :
                    systemType = typeof(object);
                    break;

                case DatabaseSuperDataType.Long:
                    systemType = typeof(Int32);
                    break;

                case DatabaseSuperDataType.LongBinary :
                    systemType = typeof(Byte[]);
                    break;

                case DatabaseSuperDataType.LongText :
                    systemType = typeof(String);
                    break;

                case DatabaseSuperDataType.LongVarBinary :
                    systemType = typeof(Byte[]);
                    break;
                case DatabaseSuperDataType.LongVarChar :
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.LongVarWChar:
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.MediumBlob:
                    systemType = typeof(Byte[]);
                    break;
                case DatabaseSuperDataType.Money :
                    systemType = typeof(Decimal);
                    break;
                case DatabaseSuperDataType.NChar :
                    systemType = typeof(String);
                    break;
                case DatabaseSuperDataType.Newdate :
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
                case DatabaseSuperDataType.NVarChar :
                    systemType = typeof(String);
                    break;

                case DatabaseSuperDataType.PropVariant :
                    systemType = typeof(object);
                    break;

                case DatabaseSuperDataType.Real:
                    systemType = typeof(Decimal);
                    break;

                case DatabaseSuperDataType.Set :
                    systemType = typeof(Byte[]);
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

                // SmallInt and TinyInt widen to Int32 here, while Short maps to Int16; the mapping
                // is per name, not per size.
                case DatabaseSuperDataType.SmallInt:
                    systemType = typeof(Int32);
                    break;

                case DatabaseSuperDataType.SmallMoney:
                    systemType = typeof(Decimal);
                    break;

                case DatabaseSuperDataType.String:
                    systemType = typeof(String);
                    break;

                case DatabaseSuperDataType.Structured:
                    systemType = typeof(Byte[]);
                    break;

                case DatabaseSuperDataType.Text:
                    systemType = typeof(String);
                    break;
                    
                case DatabaseSuperDataType.Time:
                    systemType = typeof(DateTime);
                    break;
                    
                case DatabaseSuperDataType.Timestamp:
                    systemType = typeof(DateTime);
                    break;
                    
                case DatabaseSuperDataType.TinyBlob:
                    systemType = typeof(Byte[]);
                    break;
                    
                case DatabaseSuperDataType.TinyInt:
                    systemType = typeof(Int32);
                    break;
                    
                case DatabaseSuperDataType.TinyText:
                    systemType = typeof(String);
                    break;
                    
                case DatabaseSuperDataType.UByte :
                    systemType = typeof(Byte);
                    break;

                case DatabaseSuperDataType.Udt:
                    systemType = typeof(String);
                    break;

                case DatabaseSuperDataType.UInt16:
                    systemType = typeof(UInt16);
                    break;
                    
                case DatabaseSuperDataType.UInt24:
                    systemType = typeof(UInt16);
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
                    
                // UnsignedSmallInt widens to UInt32 and UnsignedTinyInt to UInt16, one step larger
                // than their names.
                case DatabaseSuperDataType.UnsignedSmallInt:
                    systemType = typeof(UInt32);
                    break;
                    
                case DatabaseSuperDataType.UnsignedTinyInt :
                    systemType = typeof(UInt16);
                    break;

                case DatabaseSuperDataType.VarBinary :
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
                    
                case DatabaseSuperDataType.Year :
                    systemType = typeof(Int32);
                    break;
                    
                // Any member not named in this switch, Geography among them, throws instead of
                // returning null, so callers never see a null result.
                default :
                    throw new Exception("Unexpected or unimplemented DatabaseSuperDataType: " + type);

			}
            return systemType;
        }

        /// <summary>
        /// String-based lookups are not supported for DataTable sources and always throw.
        /// </summary>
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
