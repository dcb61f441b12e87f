/*
 * Builds SQL Server connection strings from a location, default database, user name and password.
 * The format depends on which data provider will use the string. The constructor fixes
 * DatabaseType to SqlServer, and the longer constructor then fills the connection fields.
 */
using System;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.SqlServer
{
	public class SqlServerConnectionStringManager : AbstractConnectionStringManager
    {
        public SqlServerConnectionStringManager() : base()
		{
			DatabaseType =DatabaseType.SqlServer;
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so DatabaseType is set before the fields
		/// are assigned.
		/// </summary>
		public SqlServerConnectionStringManager(string location, string defualtDatabase, string userName, string password, string[] parameters) : this()
		{
			this.Location = location;
			this.DefaultDatabase = defualtDatabase;
			this.UserName = userName;
			this.Password = password;
			this.Parameters = parameters;
		}

        public override string GetConnectionString(DataProviderType dataProviderType)
        {
            string connString=null;

            // The values are joined into the string without any quoting or escaping. OleDb yields
            // an empty string, and any other provider type throws.
            switch (dataProviderType)
            {
                case DataProviderType.SqlServer:
                    connString = "Data Source=" + Location + "; Initial Catalog=" + DefaultDatabase + ";uid=" + UserName + ";pwd=" + Password;
                    break;
                case DataProviderType.Odbc:
                    connString = "Driver={SQL Server};Server=" + Location + ";UID=" + UserName + ";PWD=" + Password + ";Database=" + DefaultDatabase + ";";
                    break;
                case DataProviderType.OleDb:
                    connString = "";
                    break;
                default :
                    throw new Exception("Unexpected dataProviderType: " + dataProviderType);
            }

            return connString;
        }
	}
}
