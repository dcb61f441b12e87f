/*
 * Configuration panel exposing server choice settings through the typed
 * IServerChooserConfiguration interface, both readable and replaceable by callers.
 */
using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Panels.Interfaces
{
    public interface IServerChooserContainerPanel : IConfigurationPanel
    {
        IServerChooserConfiguration ServerChooserConfiguration { get; set; }
    }
}
