/*
 * Extends the database choice with a table name and keeps its own XML load and save, which read
 * and write files whose root element is DatabaseTableChooserConfiguration. Defaults flow down a
 * chain: the DatabaseChooserConfiguration reset runs first, then Table is cleared. User name and
 * password are XmlIgnore in the base, so they never appear in the saved file.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Utils.Files;

namespace VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces
{
    [Serializable]
    public class DatabaseTableChooserConfiguration : DatabaseChooserConfiguration, IDatabaseTableChooserConfiguration
	{
        public string Table { get; set; }

		public DatabaseTableChooserConfiguration()
        {
            
        }

        /// <summary>
        /// Declared virtual again, so it hides the parent's method rather than overriding it. A
        /// call through a DatabaseChooserConfiguration reference runs only the parent reset and
        /// leaves Table unchanged.
        /// </summary>
        public virtual void SetToDefault()
        {
            
            base.SetToDefault();
            Table = "";
        }

        public override string ToString()
        {
            string description = "DatabaseFilePath " + DatabaseFilePath;
            description += ", DatabaseName: " + DatabaseName;
            description += ", DatabaseServer: " + DatabaseServer;
            description += ", DatabaseUserName: " + DatabaseUserName;
            description += ", DatabasePassword: " + (string.IsNullOrEmpty(DatabasePassword) ? "" : "********");
            // Repeats the parent's fields instead of calling base.ToString and adds Table last.
            // DatabaseTableFieldChooserConfiguration builds its text on top of this.
            description += ", Table: " + Table;
            return description;
        }

        public string GetConnectionString()
        {
            return "";
        }

        public static DatabaseTableChooserConfiguration LoadFromFile(string configFilePath, bool LoadDefaultOnError)
        {
            DatabaseTableChooserConfiguration config = null;

            FileStream fs = null;

            XmlSerializer xs = null;
            try
            {
                xs = new XmlSerializer(typeof(DatabaseTableChooserConfiguration));
                fs = new FileStream(configFilePath, FileMode.Open, FileAccess.Read);
                // Deserializing goes through the parameterless constructors, so the credentials
                // list and PathToDatabaseDLLs start from the base constructor values until file
                // values replace them.
                config = (DatabaseTableChooserConfiguration)xs.Deserialize(fs);

            }
            catch (Exception e)
            {
                // The fallback instance gets Table set to an empty string along with the parent
                // fields.
                if (LoadDefaultOnError)
                {
                    config = new DatabaseTableChooserConfiguration();
                    config.SetToDefault();
                }
                else
                {
                    throw new Exception("DatabaseChooserConfigurationSimple: An error occured during reading/loading the xml configuration file.", e);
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
            // Uses the ConfigurationFileName carried by the instance. After LoadFromFile that is
            // the name stored in the file, not the path the file was loaded from.
            SaveToFile(ConfigurationFileName);
        }

        public void SaveToFile(string configFilePath)
        {
            StreamWriter sw = null;
            XmlSerializer xs = null;
            try
            {

                if (!FileUtils.FileExists(configFilePath))
                    FileUtils.CreateTextFile(configFilePath);

                xs = new XmlSerializer(typeof(DatabaseTableChooserConfiguration));

                File.SetAttributes(configFilePath, FileAttributes.Normal);
                sw = new StreamWriter(configFilePath);
                xs.Serialize(sw, this);
            }
            catch (Exception e)
            {
                throw new Exception("DatabaseChooserConfigurationSimple: An error occured during saving the xml configuration file.", e);
            }
            finally
            {
                if (sw != null)
                    sw.Close();
            }
        }
    }
}
