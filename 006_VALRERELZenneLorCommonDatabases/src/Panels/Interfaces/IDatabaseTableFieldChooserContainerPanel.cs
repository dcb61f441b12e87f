/*
 * Configuration panel exposing table and field choice settings, typed as
 * IDatabaseTableFieldChooserConfiguration, through a property named DatabaseChooserConfiguration
 * that can be read and replaced.
 */
using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Panels.Interfaces
{
    public interface IDatabaseTableFieldChooserContainerPanel : IConfigurationPanel
    {
        IDatabaseTableFieldChooserConfiguration DatabaseChooserConfiguration { get; set; }
    }
}
