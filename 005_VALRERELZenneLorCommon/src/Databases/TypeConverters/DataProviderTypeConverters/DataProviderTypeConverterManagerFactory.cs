/*
 * Chooses a type converter for each DataProviderType and exposes static helpers that convert
 * between database types, .NET types and DatabaseSuperDataType. Six providers get converters built
 * directly. MySql and Teradata converters are loaded by reflection, by full type name, from
 * assemblies in the application base directory. Nothing is cached: every helper call builds a new
 * converter through GetDataProviderTypeConverterManager, and the reflective cases call
 * Assembly.LoadFile each time.
 */
using System;
using System.IO;


using System.Reflection;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ESRI;
using VALREREL.ZenneLor.Common.Databases.Odbc;
using VALREREL.ZenneLor.Common.Databases.OleDb;
using VALREREL.ZenneLor.Common.Databases.Oracle;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.DataTables;

namespace VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters
{
    public sealed class DataProviderTypeConverterManagerFactory
    {
        /// <summary>
        /// The private constructor blocks instantiation, since every member is static.
        /// </summary>
        private DataProviderTypeConverterManagerFactory()
        {
        }

        /// <summary>
        /// Any provider value not listed in the switch throws rather than returning null.
        /// </summary>
        public static IDataProviderTypeConverterManager GetDataProviderTypeConverterManager(DataProviderType dataProviderType)
        {
            IDataProviderTypeConverterManager ret = null;

            switch (dataProviderType)
            {
                case DataProviderType.DataTable:
                    {
                        ret = new DataTableTypeConverter();
                        break;
                    }
                case DataProviderType.ESRI:
                    {
                        ret = new ESRITypeConverter();
                        break;
                    }
                case DataProviderType.MySql:
                    {
                        // LoadFile throws if the assembly file is missing. If the type name is not
                        // found, CreateInstance returns null and the cast lets it through, so the
                        // method returns null. The helpers below would then throw a
                        // NullReferenceException when they call the manager.
                        Assembly a = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                        ret = (IDataProviderTypeConverterManager)a.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlTypeConverter");
                        break;
                    }
                case DataProviderType.Odbc:
                    {
                        ret = new OdbcTypeConverter();
                        break;
                    }
                case DataProviderType.OleDb:
                    {
                        ret = new OleDbTypeConverter();
                        break;
                    }
                case DataProviderType.Oracle:
                    {
                        ret = new OracleTypeConverter();
                        break;
                    }
                case DataProviderType.SqlServer:
                    {
                        ret = new SqlServerTypeConverter();
                        break;
                    }
                case DataProviderType.Teradata:
                    {
                        // Same reflective load as the MySql case. The file and type names must
                        // match the deployed assembly exactly.
                        Assembly a = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VALREREL.ZenneLor.Common.Utils.Databases.TeraData.dll"));
                        ret = (IDataProviderTypeConverterManager)a.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.TeraData.TeradataTypeConverter");
                        break;
                    }
                default:
                    {
                        throw new Exception("Unexpected dataProviderType: " + dataProviderType);
                    }
            }
            return ret;
        }

        /// <summary>
        /// Each helper here resolves a fresh converter for the provider and forwards a single call
        /// to it. Errors from an unsupported provider or a failed load surface from these calls.
        /// </summary>
        public static Type GetSystemType(DataProviderType dataProviderType, Object dbType)
        {
            IDataProviderTypeConverterManager manager = GetDataProviderTypeConverterManager(dataProviderType);
            return manager.GetSystemType(dbType);
        }
        public static DatabaseSuperDataType ToSuperType(DataProviderType dataProviderType, Object dbType)
        {
            IDataProviderTypeConverterManager manager = GetDataProviderTypeConverterManager(dataProviderType);
            return manager.ToSuperType(dbType);
        }
        public static Object FromDatabaseSuperDataType(DataProviderType dataProviderType, DatabaseSuperDataType type)
        {
            IDataProviderTypeConverterManager manager = GetDataProviderTypeConverterManager(dataProviderType);
            return manager.FromDatabaseSuperDataType(type);
        }
        /// <summary>
        /// Takes the type as the provider's textual name rather than as a provider type object.
        /// </summary>
        public static Type ToSystemTypeFromDbTypeString(DataProviderType dataProviderType, String dbTypeString)
        {
            IDataProviderTypeConverterManager manager = GetDataProviderTypeConverterManager(dataProviderType);
            return manager.ToSystemTypeFromDbTypeString(dbTypeString);
        }
        /// <summary>
        /// String-based counterpart of ToSuperType. It returns the provider-neutral super type for
        /// a database type name.
        /// </summary>
        public static DatabaseSuperDataType ToSuperTypeFromdbTypeString(DataProviderType dataProviderType, String dbTypeString)
        {
            IDataProviderTypeConverterManager manager = GetDataProviderTypeConverterManager(dataProviderType);
            return manager.ToSuperTypeFromdbTypeString(dbTypeString);
        }
    }
}
