using System;
using System.IO;
using System.Reflection;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Dbf;
using VALREREL.ZenneLor.Common.Databases.OleDb;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters
{
    /// <summary>
    /// Picks the database type converter for a DatabaseType. Every call builds a new converter;
    /// nothing is cached.
    /// </summary>
    public static class DatabaseTypeConverterManagerFactory
    {
        #region Public Methods

        /// <summary>
        /// SQL Server (any version), Dbf and Jet (Access, Excel, Text) converters are built here; the MySql and Teradata
        /// converters are loaded from their DLLs in the application base directory. Any other
        /// DatabaseType throws.
        /// </summary>
        public static IDatabaseTypeConverterManager GetDatabaseTypeConverterManager(DatabaseType databaseType)
        {
            IDatabaseTypeConverterManager ret = null;

            switch (databaseType)
            {
                case DatabaseType.SqlServer:
                case DatabaseType.SqlServer2008:
                case DatabaseType.SqlServer2012:
                    {
                        ret = new SqlServerTypeConverter();
                        break;
                    }
                case DatabaseType.Dbf:
                    {
                        ret = new DbfTypeConverter();
                        break;
                    }
                case DatabaseType.Access:
                case DatabaseType.Access2007:
                case DatabaseType.Excel:
                case DatabaseType.Text:
                    {
                        ret = new JetTypeConverter(databaseType);
                        break;
                    }
                case DatabaseType.MySql:
                    {
                        // LoadFile throws if the DLL is not deployed beside the executable.
                        Assembly a = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VALREREL.ZenneLor.Common.Utils.Databases.MySql.dll"));
                        ret = (IDatabaseTypeConverterManager)a.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.MySql.MySqlTypeConverter");
                        if (ret == null)
                        {
                            throw new Exception("MySqlTypeConverter not found in " + a.Location);
                        }
                        break;
                    }
                case DatabaseType.Teradata:
                    {
                        Assembly a = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VALREREL.ZenneLor.Common.Utils.Databases.TeraData.dll"));
                        ret = (IDatabaseTypeConverterManager)a.CreateInstance("VALREREL.ZenneLor.Common.Utils.Databases.TeraData.TeradataTypeConverter");
                        if (ret == null)
                        {
                            throw new Exception("TeradataTypeConverter not found in " + a.Location);
                        }
                        break;
                    }
                default:
                    {
                        throw new Exception("Unexpected databaseType: " + databaseType);
                    }
            }

            return ret;
        }

        /// <summary>
        /// Converts a type of inputDatabaseType to the type name outputDatabaseType uses for it.
        /// </summary>
        public static object ConvertType(DatabaseType inputDatabaseType, object dbType, DatabaseType outputDatabaseType)
        {
            IDatabaseTypeConverterManager manager = GetDatabaseTypeConverterManager(inputDatabaseType);
            return manager.ConvertType(dbType, outputDatabaseType);
        }

        public static string GetTypeAsString(DatabaseType databaseType, DatabaseSuperDataType type)
        {
            IDatabaseTypeConverterManager manager = GetDatabaseTypeConverterManager(databaseType);
            return manager.GetTypeAsString(type);
        }

        public static int GetDefaultLength(DatabaseType databaseType, DatabaseSuperDataType type)
        {
            IDatabaseTypeConverterManager manager = GetDatabaseTypeConverterManager(databaseType);
            return manager.GetDefaultLength(type);
        }

        public static int GetDefaultPrecision(DatabaseType databaseType, DatabaseSuperDataType type)
        {
            IDatabaseTypeConverterManager manager = GetDatabaseTypeConverterManager(databaseType);
            return manager.GetDefaultPrecision(type);
        }

        #endregion
    }
}
