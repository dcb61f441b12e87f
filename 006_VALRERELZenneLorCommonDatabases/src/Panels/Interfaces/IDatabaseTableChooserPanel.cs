/*
 * Extends the database chooser panel with refreshing and listing table names.
 */
namespace VALREREL.ZenneLor.Common.Databases.Panels.Interfaces
{
    public interface IDatabaseTableChooserPanel : IDatabaseChooserPanel
    {
        void UpdateTableList();

        string[] GetTables();
    }
}
