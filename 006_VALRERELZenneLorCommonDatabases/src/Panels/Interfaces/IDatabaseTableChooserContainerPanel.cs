/*
 * Configuration panel exposing table choice settings as IDatabaseTableChooserConfiguration under
 * the property name DatabaseTypeChooserConfiguration, readable and replaceable.
 */
using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Panels.Interfaces
{
    public interface IDatabaseTableChooserContainerPanel : IConfigurationPanel
    {
        IDatabaseTableChooserConfiguration DatabaseTypeChooserConfiguration { get; set; }
    }
}
