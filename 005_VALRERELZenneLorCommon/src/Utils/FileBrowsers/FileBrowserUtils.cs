using System.IO;
using System.Windows.Forms;

namespace VALREREL.ZenneLor.Common.Utils.FileBrowsers
{
    /// <summary>
    /// Open and save file dialogs. The TYPE_ constants are dialog filter entries; several are
    /// joined with "|" into one filter.
    /// </summary>
    public class FileBrowserUtils
    {
        public const string TYPE_ACCESS_DATABASE_2007 = "Access 2007 Database (*.accdb)|*.accdb";
        public const string TYPE_DATABASE = "Access Database (*.mdb)|*.mdb";
        public const string TYPE_CSV = "CSV File (*.csv)|*.csv";

        /// <summary>
        /// Returns the chosen file, or null when the dialog is cancelled. The start path may be a
        /// directory or a file; a file is preselected in its directory.
        /// </summary>
        public static string BrowseAndSelectOpenFile(string filter, string title, string startPath)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.CheckFileExists = true;
                return ShowDialog(dialog, filter, title, startPath);
            }
        }

        /// <summary>
        /// Returns the chosen file, or null when the dialog is cancelled. With overwritePrompt the
        /// user must confirm choosing a file that exists.
        /// </summary>
        public static string BrowseAndSelectSaveFile(string filter, string title, string startPath, bool overwritePrompt)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.OverwritePrompt = overwritePrompt;
                return ShowDialog(dialog, filter, title, startPath);
            }
        }

        private static string ShowDialog(FileDialog dialog, string filter, string title, string startPath)
        {
            dialog.Filter = filter;
            dialog.Title = title;

            if (!string.IsNullOrEmpty(startPath))
            {
                if (Directory.Exists(startPath))
                {
                    dialog.InitialDirectory = startPath;
                }
                else
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(startPath);
                    dialog.FileName = Path.GetFileName(startPath);
                }
            }

            string ret = null;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ret = dialog.FileName;
            }

            return ret;
        }
    }
}
