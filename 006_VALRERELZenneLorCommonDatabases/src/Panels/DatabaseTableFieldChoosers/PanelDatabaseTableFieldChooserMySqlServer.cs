using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableFieldChoosers
{
    /// <summary>
    /// The SQL Server field chooser's controls and work for a MySQL server: its connection string
    /// and schema calls go through the MySql provider.
    /// </summary>
    public class PanelDatabaseTableFieldChooserMySqlServer : PanelDatabaseFieldTableChooserSqlServer
    {
        public override DataProviderType DataProviderType
        {
            get
            {
                return DataProviderType.MySql;
            }
        }

        public override DatabaseType DatabaseType
        {
            get
            {
                return DatabaseType.MySql;
            }
        }

        public PanelDatabaseTableFieldChooserMySqlServer(IDatabaseTableFieldChooserConfiguration databaseChooserConfiguration)
            : base(databaseChooserConfiguration)
        {
            MyName = "MySql";
        }
    }
}
