using System;
using System.Data.Common;
using System.IO;
using System.Text;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.Odbc;
using VALREREL.ZenneLor.Common.Databases.OleDb;

namespace VALREREL.ZenneLor.Common.Databases.Access
{
    /// <summary>
    /// Builds Access connection strings from Location (the folder), DefaultDatabase (the .mdb or
    /// .accdb file in it), UserName and Password. A .mdb goes through Jet 4.0, a .accdb (or
    /// DatabaseType Access2007) through ACE 12.0.
    /// </summary>
    public class AccessConnectionStringManager : AbstractConnectionStringManager
    {
        #region Constructors

        /// <summary>
        /// DatabaseType is Access2007 for a .accdb file and Access otherwise.
        /// </summary>
        public AccessConnectionStringManager(string location, string defaultDatabase, string userName, string password, string[] parameters)
            : base(DatabaseType.Access, location, defaultDatabase, userName, password, parameters)
        {
            DatabaseType = IsAccess2007File(DatabaseFilePath) ? DatabaseType.Access2007 : DatabaseType.Access;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The file: DefaultDatabase in the Location folder, or Location alone when it names the
        /// file itself. A rooted DefaultDatabase is taken as it is.
        /// </summary>
        internal string DatabaseFilePath
        {
            get { return CombinePath(Location, DefaultDatabase); }
        }

        #endregion

        #region Exposed Methods

        /// <summary>
        /// OleDb: "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=path" (ACE 12.0 for .accdb) with
        /// "User ID" and "Jet OLEDB:Database Password" when given. Odbc: "Driver={Microsoft Access
        /// Driver (*.mdb, *.accdb)};DBQ=path" with UID and PWD when given. Values holding a ; or
        /// quotes are quoted. Other providers throw.
        /// </summary>
        public override string GetConnectionString(DataProviderType dataProviderType)
        {
            string path = DatabaseFilePath;
            StringBuilder builder = new StringBuilder();

            switch (dataProviderType)
            {
                case DataProviderType.OleDb:
                    bool ace = DatabaseType == DatabaseType.Access2007 || IsAccess2007File(path);
                    DbConnectionStringBuilder.AppendKeyValuePair(builder, "Provider", ace ? Providers.Access2007 : Providers.Microsoft_Jet);
                    DbConnectionStringBuilder.AppendKeyValuePair(builder, "Data Source", path);
                    if (!string.IsNullOrEmpty(UserName))
                    {
                        DbConnectionStringBuilder.AppendKeyValuePair(builder, "User ID", UserName);
                    }
                    if (!string.IsNullOrEmpty(Password))
                    {
                        DbConnectionStringBuilder.AppendKeyValuePair(builder, "Jet OLEDB:Database Password", Password);
                    }
                    break;
                case DataProviderType.Odbc:
                    // The driver name keeps its braces for the ODBC driver manager to parse it.
                    builder.Append("Driver={" + Drivers.Access + "}");
                    DbConnectionStringBuilder.AppendKeyValuePair(builder, "DBQ", path, true);
                    if (!string.IsNullOrEmpty(UserName))
                    {
                        DbConnectionStringBuilder.AppendKeyValuePair(builder, "UID", UserName, true);
                    }
                    if (!string.IsNullOrEmpty(Password))
                    {
                        DbConnectionStringBuilder.AppendKeyValuePair(builder, "PWD", Password, true);
                    }
                    break;
                default:
                    throw new Exception("Unexpected dataProviderType: " + dataProviderType);
            }

            return builder.ToString();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// fileName in folder; folder alone when fileName is empty, fileName alone when folder is.
        /// </summary>
        internal static string CombinePath(string folder, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return folder ?? "";
            }
            if (string.IsNullOrEmpty(folder))
            {
                return fileName;
            }
            return Path.Combine(folder, fileName);
        }

        /// <summary>
        /// True for a file whose extension is .accdb, in any case.
        /// </summary>
        internal static bool IsAccess2007File(string path)
        {
            return !string.IsNullOrEmpty(path) && path.EndsWith("." + DatabaseExtensions.Access2007, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
