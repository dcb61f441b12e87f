/*
 * Holds the program's settings for address parsing, optimization, server and logging, each in its
 * own sub-configuration object, and reads or writes them as one XML file with XmlSerializer. The
 * constructor only creates the four sub-objects, and SetDefaults then fills them, so a default
 * configuration needs both calls in that order. LoadFromFile either returns the deserialized
 * object or, on any failure, a fresh default or a wrapped exception. SaveToFile makes sure the
 * target file exists and is writable before it overwrites it with the serialized settings.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Configurations
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using VALREREL.ZenneLor.AddressProcessing.Core.AddressNormalization.Implementations;
    using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.AddressParserConfigurations;
    using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.LoggingConfigurations;
    using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.OptimizationConfigurations;
    using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.ServerConfigurations;
    using VALREREL.ZenneLor.Common.Core.Databases;
    using VALREREL.ZenneLor.Common.Utils.Files;

    [Serializable]
    public class AddressProcessingConfiguration
    {
        /// <summary>
        /// Computed on every read from a new AddressNormalizer; having no setter, XmlSerializer
        /// leaves it out of the saved file.
        /// </summary>
        public double Version { get { return new AddressNormalizer().AddressParserVersion; } }

        public string ConfigurationFilePath { get; set; }

        /// <summary>
        /// Excluded from the XML, so it is never saved and comes back null after LoadFromFile.
        /// </summary>
        [XmlIgnore()]
        public string EncryptionKey { get; set; }

        public OptimizationConfiguration OptimizationConfiguration { get; set; }

        public ServerConfiguration ServerConfiguration { get; set; }

        public LoggingConfiguration LoggingConfiguration { get; set; }

        public AddressParserConfiguration AddressParserConfiguration { get; set; }

        /// <summary>
        /// Deserialization calls this parameterless constructor, so any section absent from the
        /// file keeps the freshly created but unset sub-object.
        /// </summary>
        public AddressProcessingConfiguration()
        {
            AddressParserConfiguration = new AddressParserConfiguration();
            OptimizationConfiguration = new OptimizationConfiguration();
            ServerConfiguration = new ServerConfiguration();

            LoggingConfiguration = new LoggingConfiguration();
        }

        /// <summary>
        /// Dereferences every sub-configuration, so a null one (for example after setting a
        /// property to null) throws NullReferenceException.
        /// </summary>
        public void SetDefaults()
        {
            AddressParserConfiguration.SetDefaults();
            OptimizationConfiguration.SetDefaults();
            ServerConfiguration.SetDefaults();

            LoggingConfiguration.SetDefaults();
        }

        public static AddressProcessingConfiguration LoadFromFile(string configFilePath, bool LoadDefaultOnError)
        {
            AddressProcessingConfiguration c = null;

            FileStream fs = null;
            XmlSerializer reader = null;

            try
            {
                reader = new XmlSerializer(typeof(AddressProcessingConfiguration));
                fs = new FileStream(configFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);

                c = (AddressProcessingConfiguration)reader.Deserialize(fs);
            }
            catch (Exception e)
            {
                if (LoadDefaultOnError)
                {
                    c = new AddressProcessingConfiguration();
                    c.SetDefaults();
                }
                else
                {
                    // The original exception is kept as the inner exception.
                    throw new Exception("AddressProcessingConfiguration: An error occured during reading/loading the xml configuration file.", e);
                }
            }
            finally
            {
                // Runs on success and failure alike, so the stream is closed even when Deserialize
                // throws.
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return c;
        }

        public void SaveToFile(string configFilePath)
        {
            StreamWriter writer = null;
            XmlSerializer serializer = null;

            try
            {
                if (!FileUtils.FileExists(configFilePath))
                {
                    FileUtils.CreateTextFile(configFilePath);
                }

                serializer = new XmlSerializer(typeof(AddressProcessingConfiguration));
                // Clears attributes such as ReadOnly so the StreamWriter can open the file for
                // writing.
                File.SetAttributes(configFilePath, FileAttributes.Normal);
                // This constructor overwrites the file rather than appending.
                writer = new StreamWriter(configFilePath);

                serializer.Serialize(writer, this);
            }
            catch (Exception e)
            {
                throw new Exception("AddressProcessingConfiguration: An error occured during saving the xml configuration file.", e);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }
    }
}
