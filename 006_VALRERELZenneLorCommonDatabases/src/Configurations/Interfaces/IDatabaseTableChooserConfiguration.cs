/*
 * Extends the database choice settings with the name of one chosen table, stored as plain text.
 */
using VALREREL.ZenneLor.Common.Core.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces
{
    public interface IDatabaseTableChooserConfiguration : IDatabaseChooserConfiguration, IConfiguration
    {
        #region Properties

        string Table { get; set; }

        #endregion Properties
    }
}
