/*
 * Supplies the DBF variant of the shared database type converter, which differs from its base only
 * in setting DatabaseType to Dbf.
 */
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;

namespace VALREREL.ZenneLor.Common.Databases.Dbf
{
    public class DbfTypeConverter : AbstractDatabaseTypeConverterManager
    {
        public DbfTypeConverter()
        {
            DatabaseType = DatabaseType.Dbf;
        }
    }
}
