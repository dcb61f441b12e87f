/*
 * Static helpers that build named command parameters. They cover OleDb parameters, SQL Server
 * parameters that can replace a null value with the default value of their type, and SQL Server
 * user-defined type parameters.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Utils.Databases
{
    public class SqlParameterUtils
    {
        public static IDbDataParameter BuildDbParameter(string name, Type type, object value)
        {
            OleDbParameter retval = new OleDbParameter(name,type);
            retval.Value = value;
            return retval;
        }

        /// <summary>
        /// The OleDbType is set by the constructor and the value is assigned afterwards, so a null
        /// value is stored as given.
        /// </summary>
        public static OleDbParameter BuildOleDbParameter(string name, OleDbType type, object value)
        {
            OleDbParameter retval = new OleDbParameter(name, type);
            retval.Value = value;
            return retval;
        }

        
        
        public static SqlParameter BuildSqlParameter(string name, SqlDbType type, object value)
        {
            // Defaults useEmptyIfNull to true, so a null or DBNull value is replaced by the
            // default value for the parameter's type.
            return BuildSqlParameter(name, type, value, true);
        }
        public static SqlParameter BuildSqlParameter(string name, SqlDbType type, object value, bool useEmptyIfNull)
        {
            SqlParameter retval = new SqlParameter(name, type);

            

            // Replacement happens only for null or DBNull with useEmptyIfNull set. The SqlDbType
            // is mapped to a super type through the SQL Server converter, and DatabaseDataTypes
            // supplies that super type's default value. Otherwise the null or DBNull is stored as
            // given.
            if (value == null || value == System.DBNull.Value)
            {
                if (useEmptyIfNull)
                {
                    // The cast throws InvalidCastException if the factory returns a manager that
                    // does not derive from AbstractDatabaseDataProviderTypeConverterManager.
                    AbstractDatabaseDataProviderTypeConverterManager converter = (AbstractDatabaseDataProviderTypeConverterManager)DatabaseTypeConverterManagerFactory.GetDatabaseTypeConverterManager(DatabaseType.SqlServer);

                    DatabaseSuperDataType sdt = converter.ToSuperType(type);
                    value = DatabaseDataTypes.GetTypeDefaultValue(sdt);
                }


            }
            
            retval.Value = value;


            return retval;
        }

        public static SqlParameter BuildSqlUdtParameter(string name, string dbTypeName, object value)
        {
            SqlParameter retval = new SqlParameter(name, SqlDbType.Udt);
            // UdtTypeName names the user-defined type on the server that the value is sent as.
            retval.UdtTypeName = dbTypeName;
            retval.Value = value;
            return retval;
        }
    }
}
