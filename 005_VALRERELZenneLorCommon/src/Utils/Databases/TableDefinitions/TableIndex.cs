namespace VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions
{
    /// <summary>
    /// One index of a TableDefinition; the public parameterless constructor is the form
    /// XmlSerializer requires.
    /// </summary>
    public class TableIndex
    {
        public TableIndex()
        {
        }
    }
}
