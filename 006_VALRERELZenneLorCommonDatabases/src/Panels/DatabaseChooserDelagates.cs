/*
 * Declares two delegate types that take no arguments and return nothing, plus an empty class.
 */
using System.Windows.Forms;

namespace VALREREL.ZenneLor.Common.Databases.Panels
{
    public delegate void DatabaseSelectedHandler();
    public delegate void TableSelectedHandler();

    public class DatabaseChooserDelagates
    {
        public DatabaseChooserDelagates()
        { }
    }
}
