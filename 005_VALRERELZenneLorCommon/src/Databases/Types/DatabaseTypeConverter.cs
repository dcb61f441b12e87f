/*
 * Stores one DatabaseType in the read-write OriginalDatabaseType property; until set, it holds the
 * enum's default value.
 */
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.Types
{
    public class DatabaseTypeConverter
    {
        private DatabaseType _OriginalDatabaseType;

        public DatabaseType OriginalDatabaseType
        {
            get { return _OriginalDatabaseType; }
            set { _OriginalDatabaseType = value; }
        }
    }
}
