using System;
using System.Data.Odbc;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Odbc;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters;

namespace VALREREL.ZenneLor.Common.Databases.ESRI
{
    /// <summary>
    /// Converter for the ESRI provider. A shapefile's attributes live in its .dbf, which is read
    /// over ODBC, so every dbType is a boxed OdbcType and each conversion is the ODBC converter's.
    /// </summary>
    public class ESRITypeConverter : AbstractDataProviderTypeConverterManager
    {
        #region Fields

        private readonly OdbcTypeConverter _OdbcTypeConverter = new OdbcTypeConverter();

        #endregion

        #region Constructors

        public ESRITypeConverter()
            : base(DataProviderType.ESRI)
        {
        }

        #endregion

        #region IDataProviderTypeConverter Members

        public override Type GetSystemType(object dbType)
        {
            return _OdbcTypeConverter.GetSystemType(dbType);
        }

        public override DatabaseSuperDataType ToSuperType(object dbType)
        {
            return _OdbcTypeConverter.ToSuperType(dbType);
        }

        /// <summary>
        /// Returns a boxed OdbcType.
        /// </summary>
        public override object FromDatabaseSuperDataType(DatabaseSuperDataType type)
        {
            return _OdbcTypeConverter.FromDatabaseSuperDataType(type);
        }

        /// <summary>
        /// The type name is read as in ToSuperTypeFromdbTypeString.
        /// </summary>
        public override Type ToSystemTypeFromDbTypeString(string dbTypeString)
        {
            return _OdbcTypeConverter.GetSystemType(ToOdbcType(dbTypeString));
        }

        /// <summary>
        /// Reads an ODBC type name, the name of an OdbcType member ignoring case ("CHAR",
        /// "Numeric"), as the ODBC schema of a .dbf gives it. A size suffix is ignored.
        /// </summary>
        public override DatabaseSuperDataType ToSuperTypeFromdbTypeString(string dbTypeString)
        {
            return _OdbcTypeConverter.ToSuperType(ToOdbcType(dbTypeString));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Besides the OdbcType names, the dBase field kinds that have no OdbcType of their name
        /// are read: LOGICAL as Bit, MEMO as Text and FLOAT as Double.
        /// </summary>
        private static OdbcType ToOdbcType(string dbTypeString)
        {
            if (dbTypeString == null)
            {
                throw new ArgumentNullException("dbTypeString");
            }

            string name = dbTypeString.Trim();
            int open = name.IndexOf('(');
            if (open >= 0)
            {
                name = name.Substring(0, open).Trim();
            }

            foreach (string memberName in Enum.GetNames(typeof(OdbcType)))
            {
                if (String.Compare(memberName, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return (OdbcType)Enum.Parse(typeof(OdbcType), memberName);
                }
            }

            OdbcType ret;
            switch (name.ToUpperInvariant())
            {
                case "LOGICAL":
                    ret = OdbcType.Bit;
                    break;
                case "MEMO":
                    ret = OdbcType.Text;
                    break;
                case "FLOAT":
                    ret = OdbcType.Double;
                    break;
                default:
                    throw new Exception("Unexpected ODBC type: '" + dbTypeString + "'");
            }

            return ret;
        }

        #endregion
    }
}
