/*
 * Adds a database file path and a database name to the server choice settings; only the path
 * carries XmlIgnore.
 */
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Core.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces
{
    public interface IDatabaseChooserConfiguration : IServerChooserConfiguration, IConfiguration
    {
        #region Properties

        [XmlIgnore]
        string DatabaseFilePath { get; set; }

        string DatabaseName { get; set; }

        #endregion Properties
    }
}
