/*
 * Holds a database choice (file path and database name) on top of the inherited server settings,
 * and moves it to and from an XML file. LoadFromFile deserializes a whole instance from a path, or
 * returns a defaulted one when asked. SaveToFile writes the instance back, by default to the
 * ConfigurationFileName stored in it. User name and password are XmlIgnore in the base class, so
 * they must be set again after every load.
 */
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Utils.Files;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces
{
    [Serializable]
    public class DatabaseChooserConfiguration : ServerChooserConfiguration, IDatabaseChooserConfiguration
    {
        public virtual string MyName
        {
            get;
            set;
        }

        public string DatabaseFilePath { get; set; }
        public string DatabaseName { get; set; }

		public DatabaseChooserConfiguration()
        {
           
        }

        /// <summary>
        /// Resets the inherited server fields itself instead of calling the base version, and
        /// replaces the credentials list with a new empty one. DataProviderType, DatabaseType and
        /// PathToDatabaseDLLs keep their current values.
        /// </summary>
        public virtual void SetToDefault()
        {
            DatabaseName = "";
            DatabaseFilePath = "";
            DatabaseServer = "";
            DatabaseUserName = "";
            DatabasePassword = "";
            StoredDatabasesServerCredentials = new List<DatabaseServerCredentials>();
        }

        public override string ToString()
        {
            string description = "DatabaseFilePath " + DatabaseFilePath;
            description += ", DatabaseName: " + DatabaseName;
            description += ", DatabaseServer: " + DatabaseServer;
            description += ", DatabaseUserName: " + DatabaseUserName;
            // A non-empty password prints as eight asterisks and a null or empty one as nothing,
            // so the real value never enters the text.
            description += ", DatabasePassword: " + (string.IsNullOrEmpty(DatabasePassword) ? "" : "********");
            return description;
        }

        public string GetConnectionString()
        {
            return "";
        }

        /// <summary>
        /// The serializer is built for exactly this type, so the root element must be
        /// DatabaseChooserConfiguration. A file written by DatabaseTableChooserConfiguration fails
        /// here and goes to the error branch.
        /// </summary>
        public static DatabaseChooserConfiguration LoadFromFile(string configFilePath, bool LoadDefaultOnError)
        {
            DatabaseChooserConfiguration config = null;

            FileStream fs = null;

            XmlSerializer xs = null;
            try
            {
                xs = new XmlSerializer(typeof(DatabaseChooserConfiguration));
                fs = new FileStream(configFilePath, FileMode.Open, FileAccess.Read);
                config = (DatabaseChooserConfiguration)xs.Deserialize(fs);

            }
            catch (Exception e)
            {



                // Any failure, whether a missing file or malformed XML, yields a defaulted
                // instance when LoadDefaultOnError is true; otherwise it is rethrown wrapped, with
                // the original as the inner exception.
                if (LoadDefaultOnError)
                {
                    config = new DatabaseChooserConfiguration();
                    config.SetToDefault();
                }
                else
                {
                    throw new Exception("DatabaseChooserConfiguration: An error occured during reading/loading the xml configuration file.", e);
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

                // File.SetAttributes below throws on a missing path, so the file is created first
                // when FileUtils reports that none exists.
                if (!FileUtils.FileExists(configFilePath))
                    FileUtils.CreateTextFile(configFilePath);

                xs = new XmlSerializer(typeof(DatabaseChooserConfiguration));

                // Setting Normal clears read-only so that StreamWriter can open the file; it then
                // truncates and rewrites it.
                File.SetAttributes(configFilePath, FileAttributes.Normal);
                sw = new StreamWriter(configFilePath);
                xs.Serialize(sw, this);
            }
            catch (Exception e)
            {
                throw new Exception("DatabaseChooserConfiguration: An error occured during saving the xml configuration file.", e);
            }
            finally
            {
                if (sw != null)
                    sw.Close();
            }
        }
    }
}
