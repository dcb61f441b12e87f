/*
 * Adds a table name to the SQL Server connection source; each constructor first passes the
 * connection settings to the base and then stores the table name.
 */
using System.Data.SqlClient;

using VALREREL.ZenneLor.Common.Metadata.Statistics;

namespace VALREREL.ZenneLor.Common.Databases
{
    public class DatabaseTableSource : SQLServerDatabaseSource
    {
        private string _TableName;
        public string TableName
        {
            get
            {
                return _TableName;
            }
            set
            {
                _TableName = value;
            }
        }

        /// <summary>
        /// Leaves TableName null, along with all base connection settings.
        /// </summary>
        public DatabaseTableSource() : base()
        {
        }

        public DatabaseTableSource(string connectionString, string tableName):base(connectionString)
        {
            TableName = tableName;
        }

        public DatabaseTableSource(string dataSource, string catalog, string userName, string password, string tableName):base(dataSource,catalog,userName,password)
        {
            TableName = tableName;
        }
    }   
}
