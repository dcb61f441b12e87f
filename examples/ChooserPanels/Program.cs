using System;
using System.IO;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Panels.DatabaseChoosers;
using VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableFieldChoosers;
using VALREREL.ZenneLor.Common.Databases.Panels.ServerChoosers;

namespace ChooserPanels
{
    /// <summary>
    /// Opens the server, database and field chooser containers, each in a window of its own. The
    /// database plug-ins are looked for, and the credentials typed in are kept, beside this program.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            string pluginFolder = AppDomain.CurrentDomain.BaseDirectory;

            ServerChooserConfiguration server = new ServerChooserConfiguration();
            server.SetToDefault();
            server.PathToDatabaseDLLs = pluginFolder;
            server.EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
            server.EncryptionIV = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
            server.ConfigurationFileName = Path.Combine(pluginFolder, "ServerChooserConfiguration.xml");
            DatabaseTableChooserConfiguration database = new DatabaseTableChooserConfiguration();
            database.SetToDefault();
            database.PathToDatabaseDLLs = pluginFolder;
            database.EncryptionKey = server.EncryptionKey;
            database.EncryptionIV = server.EncryptionIV;
            database.ConfigurationFileName = Path.Combine(pluginFolder, "DatabaseChooserConfiguration.xml");
            DatabaseTableFieldChooserConfiguration field = new DatabaseTableFieldChooserConfiguration();
            field.SetToDefault();
            field.PathToDatabaseDLLs = pluginFolder;

            Form databaseWindow = Window("Database chooser", new PanelDatabaseChooserContainer(database));
            Form fieldWindow = Window("Field chooser", new PanelDatabaseTableFieldChooserContainer(field));
            databaseWindow.Top += databaseWindow.Height;
            fieldWindow.Left += databaseWindow.Width;
            databaseWindow.Show();
            fieldWindow.Show();
            Application.Run(Window("Server chooser", new PanelServerChooserContainer(server)));
        }

        private static Form Window(string title, Form container)
        {
            Form window = new Form();
            window.Text = title;
            window.StartPosition = FormStartPosition.Manual;
            window.ClientSize = container.Size;
            container.FormBorderStyle = FormBorderStyle.None;
            container.Dock = DockStyle.Fill;
            window.Controls.Add(container);
            container.Show();
            ((IConfigurationPanel)container).BindToConfiguration();
            return window;
        }
    }
}
