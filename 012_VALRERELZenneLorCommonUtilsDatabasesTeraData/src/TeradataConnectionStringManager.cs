using System;
using System.Data.Common;
using System.Text;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.Odbc;

namespace VALREREL.ZenneLor.Common.Utils.Databases.TeraData
{
    /// <summary>
    /// Builds Teradata connection strings from Location (the server, DBC name or address),
    /// DefaultDatabase, UserName and Password.
    /// </summary>
    public class TeradataConnectionStringManager : AbstractConnectionStringManager
    {
        #region Constructors

        public TeradataConnectionStringManager()
        {
            DatabaseType = DatabaseType.Teradata;
        }

        public TeradataConnectionStringManager(string location, string defaultDatabase, string userName, string password, string[] parameters)
            : base(DatabaseType.Teradata, location, defaultDatabase, userName, password, parameters)
        {
        }

        #endregion

        #region Exposed Methods

        /// <summary>
        /// Teradata (and Ado, which the Teradata panels name): the .NET Data Provider for
        /// Teradata's "Data Source=server;Database=db;User Id=u;Password=p;". Odbc:
        /// "Driver={Teradata};DBCName=server;Database=db;UID=u;PWD=p;". An empty database, user or
        /// password is left out, so the session gets the user's default database. Values holding
        /// a ; or quotes are quoted. Other providers throw.
        /// </summary>
        public override string GetConnectionString(DataProviderType dataProviderType)
        {
            StringBuilder builder = new StringBuilder();

            switch (dataProviderType)
            {
                case DataProviderType.Teradata:
                    DbConnectionStringBuilder.AppendKeyValuePair(builder, "Data Source", Location ?? "");
                    AppendIfGiven(builder, "Database", DefaultDatabase, false);
                    AppendIfGiven(builder, "User Id", UserName, false);
                    AppendIfGiven(builder, "Password", Password, false);
                    break;
                case DataProviderType.Odbc:
                    // The driver name keeps its braces for the ODBC driver manager to parse it.
                    builder.Append("Driver={" + Drivers.Teradata + "}");
                    DbConnectionStringBuilder.AppendKeyValuePair(builder, "DBCName", Location ?? "", true);
                    AppendIfGiven(builder, "Database", DefaultDatabase, true);
                    AppendIfGiven(builder, "UID", UserName, true);
                    AppendIfGiven(builder, "PWD", Password, true);
                    break;
                default:
                    throw new Exception("Unexpected dataProviderType: " + dataProviderType);
            }

            return builder.Append(";").ToString();
        }

        #endregion

        #region Helpers

        private static void AppendIfGiven(StringBuilder builder, string keyword, string value, bool useOdbcRules)
        {
            if (!string.IsNullOrEmpty(value))
            {
                DbConnectionStringBuilder.AppendKeyValuePair(builder, keyword, value, useOdbcRules);
            }
        }

        #endregion
    }
}
