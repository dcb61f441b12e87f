/*
 * Holds database server settings, a list of stored server credentials and a file name, and moves
 * them to and from XML. Members marked XmlIgnore are never written: user name, password,
 * connection string, encryption key and IV, and the trace source live only in memory. LoadFromFile
 * builds an instance from a file or, if asked, a defaulted one. SaveToFile writes the instance
 * back, by default to ConfigurationFileName. EncryptionBytes derives key bytes from EncryptionKey
 * on every read.
 */
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Utils.Files;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Diagnostics;

namespace VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces
{
    [Serializable]
    public class ServerChooserConfiguration : IServerChooserConfiguration
    {
        private byte[] _EncryptionIV;

        public virtual string MyName
        {
            get;
            set;
        }

        [XmlIgnore]
        public string EncryptionKey { get; set; }

        [XmlIgnore]
        public byte[] EncryptionBytes
        {
            // Returns null for a null or empty key; otherwise it returns the 16-byte MD5 hash of
            // the key's ASCII bytes, computed again on each read. Non-ASCII characters become '?'
            // before hashing, so keys that differ only in such characters give the same bytes.
            get
            {
                byte[] ret = null;
                if (!String.IsNullOrEmpty(EncryptionKey))
                {
                    // Get the key in bytes
                    MD5CryptoServiceProvider s = new MD5CryptoServiceProvider();
                    ret = s.ComputeHash(Encoding.ASCII.GetBytes(EncryptionKey));
                }
                return ret;
            }
        }

        [XmlIgnore]
        public byte[] EncryptionIV
        {
            get
            {
                return _EncryptionIV;
            }
            set
            {
                _EncryptionIV = value;
            }
        }

        public DataProviderType DataProviderType { get; set; }
        public DatabaseType DatabaseType { get; set; }

        public string DatabaseTypeString { get; set; }
        public string PathToDatabaseDLLs { get; set; }

        public string DatabaseServer { get; set; }

        [XmlIgnore]
        public string DatabaseUserName { get; set; }

        [XmlIgnore]
        public string DatabaseConnectionString { get; set; }

        

        /// <summary>
        /// Serialized, so a loaded instance remembers where SaveToFile() without arguments writes.
        /// It is not filled from the path passed to LoadFromFile.
        /// </summary>
        public string ConfigurationFileName { get; set; }

        [XmlIgnore]
        public string DatabasePassword { get; set; }

        public List<DatabaseServerCredentials> StoredDatabasesServerCredentials
        {
            get;
            set;
        }

        [XmlIgnore]
        public TraceSource MyTraceSource { get; set; }

 
        /// <summary>
        /// XmlSerializer runs this constructor before applying file values. The list therefore
        /// starts non-null, and PathToDatabaseDLLs defaults to the folder holding this library's
        /// assembly unless the file supplies a value.
        /// </summary>
        public ServerChooserConfiguration()
        {
            StoredDatabasesServerCredentials = new List<DatabaseServerCredentials>();
            PathToDatabaseDLLs = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

        }

        /// <summary>
        /// Clears only the server and credential fields; provider and database types, the DLL path
        /// and the file name keep their values.
        /// </summary>
        public virtual void SetToDefault()
        {
            DatabaseServer = "";
            DatabaseUserName = "";
            DatabasePassword = "";
            StoredDatabasesServerCredentials = new List<DatabaseServerCredentials>();
        }

        public override string ToString()
        {
            string description = "";
            description += ", DatabaseServer: " + DatabaseServer;
            description += ", DatabaseUserName: " + DatabaseUserName;
            // The text begins with a separator because the first item is appended to an empty
            // string. A set password shows as six asterisks.
            description += ", DatabasePassword: " + (String.IsNullOrEmpty(DatabasePassword) ? "" : "******");
            return description;
        }

        public string GetConnectionString()
        {
            return "";
        }

        /// <summary>
        /// Reads with a serializer for exactly this type, so the root element must be
        /// ServerChooserConfiguration. A failed open or parse gives a defaulted instance only when
        /// LoadDefaultOnError is true, otherwise a wrapped exception.
        /// </summary>
        public static ServerChooserConfiguration LoadFromFile(string configFilePath, bool LoadDefaultOnError)
        {
            ServerChooserConfiguration config = null;

            FileStream fs = null;

            XmlSerializer xs = null;
            try
            {
                xs = new XmlSerializer(typeof(ServerChooserConfiguration));
                fs = new FileStream(configFilePath, FileMode.Open, FileAccess.Read);
                config = (ServerChooserConfiguration)xs.Deserialize(fs);

            }
            catch (Exception e)
            {



                if (LoadDefaultOnError)
                {
                    config = new ServerChooserConfiguration();
                    config.SetToDefault();
                }
                else
                {
                    throw new Exception("DatabaseChooserConfiguration: An error occured during reading/loading the xml configuration file." , e);
                }
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return config;
        }

        public void SaveToFile()
        {
            SaveToFile(ConfigurationFileName);
        }

        public void SaveToFile(string configFilePath)
        {
            StreamWriter sw = null;
            XmlSerializer xs = null;
            try
            {

                // A missing file is created first because File.SetAttributes throws on a path that
                // does not exist. Setting Normal clears read-only so that StreamWriter can
                // truncate and rewrite the file.
                if (!FileUtils.FileExists(configFilePath))
                    FileUtils.CreateTextFile(configFilePath);

                xs = new XmlSerializer(typeof(ServerChooserConfiguration));

                File.SetAttributes(configFilePath, FileAttributes.Normal);
                sw = new StreamWriter(configFilePath);
                xs.Serialize(sw, this);
            }
            catch (Exception e)
            {
                throw new Exception("ServerChooserConfiguration: An error occured during saving the xml configuration file." , e);
            }
            finally
            {
                if (sw != null)
                    sw.Close();
            }
        }
    }
}
