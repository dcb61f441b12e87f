/*
 * Extends the table choice settings with three field names: an id field and two fields named X and
 * Y.
 */
using VALREREL.ZenneLor.Common.Core.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces
{
    public interface IDatabaseTableFieldChooserConfiguration : IDatabaseTableChooserConfiguration, IConfiguration
    {
        string FieldId { get; set; }
        string FieldX { get; set; }
        string FieldY { get; set; }
    }
}
