using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;

namespace VALREREL.ZenneLor.Common.Databases.OleDb
{
    /// <summary>
    /// The column types of the databases the Jet engine serves: Access, Excel and text files. All
    /// conversion behavior comes from the base class.
    /// </summary>
    public class JetTypeConverter : AbstractDatabaseTypeConverterManager
    {
        public JetTypeConverter(DatabaseType databaseType)
            : base(databaseType)
        {
        }
    }
}
