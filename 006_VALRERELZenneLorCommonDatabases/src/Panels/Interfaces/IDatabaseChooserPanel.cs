/*
 * Database chooser panel whose settings are typed as object; CheckConnection returns a bool, and
 * its flag chooses whether errors are shown.
 */
using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Panels.Interfaces
{
    public interface IDatabaseChooserPanel : IConfigurationPanel
    {
        object DatabaseChooserConfiguration { get; set; }

        bool CheckConnection(bool showError);
    }
}
