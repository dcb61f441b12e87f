using System;
using System.Data.Common;
using System.IO;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.OleDb;

namespace VALREREL.ZenneLor.Common.Databases.Access
{
    /// <summary>
    /// Schema work on an Access file. The catalog reads and the Jet DDL are OleDbSchemaManager's,
    /// over OLE DB; an ODBC connection string is turned into the Jet or ACE one first. Creating the
    /// file goes through ADOX.
    /// </summary>
    public class AccessSchemaManager : OleDbSchemaManager
    {
        #region Constructors

        /// <summary>
        /// connectionString is an OLE DB one (Provider, Data Source) for DataProviderType.OleDb, or
        /// an ODBC one (Driver, DBQ, UID, PWD) for DataProviderType.Odbc. The plug-in's own folder
        /// is the path to the database DLLs.
        /// </summary>
        public AccessSchemaManager(DataProviderType dataProviderType, string connectionString)
            : base(PluginFolder(), AsOleDbConnectionString(dataProviderType, connectionString))
        {
        }

        #endregion

        #region Databases

        /// <summary>
        /// Creates the empty file the connection string's Data Source names through ADOX (Jet for
        /// .mdb, ACE for .accdb, as the Provider says), unless it exists.
        /// </summary>
        public override void CreateDatabase()
        {
            try
            {
                string path = GetValue(new DbConnectionStringBuilder(), ConnectionString, "Data Source");
                if (string.IsNullOrEmpty(path))
                {
                    throw new Exception("The connection string names no database file: " + ConnectionString);
                }
                if (!File.Exists(path))
                {
                    AccessCatalog.CreateDatabase(path, ConnectionString);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error creating database: " + e.Message, e);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The folder this plug-in was loaded from, or null for one loaded from bytes.
        /// </summary>
        private static string PluginFolder()
        {
            string location = typeof(AccessSchemaManager).Assembly.Location;
            return string.IsNullOrEmpty(location) ? null : Path.GetDirectoryName(location);
        }

        /// <summary>
        /// An OLE DB connection string as given; an ODBC one's DBQ, UID and PWD as the Jet or ACE
        /// string AccessConnectionStringManager builds. A DSN names no file and is refused.
        /// </summary>
        private static string AsOleDbConnectionString(DataProviderType dataProviderType, string connectionString)
        {
            switch (dataProviderType)
            {
                case DataProviderType.OleDb:
                    return connectionString;
                case DataProviderType.Odbc:
                    {
                        DbConnectionStringBuilder odbcBuilder = new DbConnectionStringBuilder(true);
                        string path = GetValue(odbcBuilder, connectionString, "DBQ");
                        if (string.IsNullOrEmpty(path))
                        {
                            throw new Exception("Access schema work needs the file named by DBQ in the connection string, not a DSN: " + connectionString);
                        }
                        string userName = GetValue(odbcBuilder, connectionString, "UID");
                        string password = GetValue(odbcBuilder, connectionString, "PWD");
                        return new AccessConnectionStringManager(path, null, userName, password, null).GetConnectionString(DataProviderType.OleDb);
                    }
                default:
                    throw new Exception("Unexpected dataProviderType: " + dataProviderType);
            }
        }

        /// <summary>
        /// One keyword's value, without ODBC's braces, or null when the string lacks it.
        /// </summary>
        private static string GetValue(DbConnectionStringBuilder builder, string connectionString, string keyword)
        {
            builder.ConnectionString = connectionString ?? "";
            object value;
            if (!builder.TryGetValue(keyword, out value) || value == null)
            {
                return null;
            }
            string text = Convert.ToString(value).Trim();
            if (text.Length >= 2 && text.StartsWith("{", StringComparison.Ordinal) && text.EndsWith("}", StringComparison.Ordinal))
            {
                text = text.Substring(1, text.Length - 2).Replace("}}", "}");
            }
            return text;
        }

        #endregion
    }
}
