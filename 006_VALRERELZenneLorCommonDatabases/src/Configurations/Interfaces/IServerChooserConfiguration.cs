/*
 * Describes what a caller needs to reach a database server: which provider and database kind to
 * use, where the server is and how to log in, plus key material and a list of stored credentials.
 * SaveToFile is the call a caller uses to store these settings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Core.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Configurations;

namespace VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces
{
    public interface IServerChooserConfiguration : IConfiguration
    {
        [XmlIgnore]
        string EncryptionKey { get; set; }

        /// <summary>
        /// EncryptionBytes has only a getter, so callers can read it but cannot set it through this
        /// interface.
        /// </summary>
        [XmlIgnore]
        byte[] EncryptionBytes { get; }

        [XmlIgnore]
        byte[] EncryptionIV { get; set; }

        DataProviderType DataProviderType { get; set; }

        DatabaseType DatabaseType { get; set; }

        string PathToDatabaseDLLs { get; set; }

        string DatabaseServer
        {
            get;
            set;
        }

        [XmlIgnore]
        string DatabaseUserName
        {
            get;
            set;
        }

        [XmlIgnore]
        string DatabasePassword
        {
            get;
            set;
        }

        [XmlIgnore]
        string DatabaseConnectionString
        {
            get;
            set;
        }

        List<DatabaseServerCredentials> StoredDatabasesServerCredentials { get; set; }

        void SaveToFile();
    }
}
