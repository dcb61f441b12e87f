/*
 * A configuration panel that exposes its database choice settings through the typed interface,
 * both readable and replaceable by callers.
 */
using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Panels.Interfaces
{
    public interface IDatabaseChooserContainerPanel : IConfigurationPanel
    {
        IDatabaseChooserConfiguration DatabaseChooserConfiguration { get; set; }
    }
}
