/*
 * Extends the table chooser panel with refreshing and listing field names.
 */
namespace VALREREL.ZenneLor.Common.Databases.Panels.Interfaces
{
    public interface IDatabaseTableFieldChooserPanel : IDatabaseTableChooserPanel
    {
        void UpdateFieldList();

        string[] GetFields();
    }
}
