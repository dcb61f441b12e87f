using System.IO;
using System.Xml.Serialization;

namespace VALREREL.ZenneLor.Common.Core.Configurations
{
    /// <summary>
    /// Reads a configuration object stored as XML (by XmlSerializer) from a file.
    /// </summary>
    public class StoreableConfiguration
    {
        /// <summary>
        /// Deserializes the file into a new T; a missing file or bad XML throws.
        /// </summary>
        public static void LoadFormXMLFile<T>(out T configuration, string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StreamReader reader = new StreamReader(filePath))
            {
                configuration = (T)serializer.Deserialize(reader);
            }
        }
    }
}
