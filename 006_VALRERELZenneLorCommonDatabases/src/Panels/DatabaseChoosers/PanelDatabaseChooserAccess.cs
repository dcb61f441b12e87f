/*
 * A borderless form, embedded as a child control, where the user picks a database file by typing
 * or browsing and then picks a table from that file. When the form becomes visible, the path box
 * is bound to the configuration's DatabaseFilePath and the table box to its Table. The name,
 * extension, directory, provider, database type and connection string are all derived from the
 * configuration's path, not from the text box, so they follow what the user types only through
 * that binding. UpdateTableList and GetTables build a schema manager from these derived values and
 * read the table names from it. CheckConnection checks the path, then the file, then a validation
 * call, in that order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Utils.Files;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
using VALREREL.ZenneLor.Common.Utils.FileBrowsers;

namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseChoosers
{
    public partial class PanelDatabaseChooserAccess : Form, IDatabaseChooserPanel
    {
        #region Properties
        /// <summary>
        /// Typed as object, but the members below cast it to IDatabaseChooserConfiguration, to the
        /// DatabaseChooserConfiguration class and to IDatabaseTableChooserConfiguration; the
        /// assigned object must support every one of these casts.
        /// </summary>
        public object DatabaseChooserConfiguration { get; set; }
        public TraceSource MyTraceSource { get; set; }
        public string MyName { get; set; }

        /// <summary>
        /// Reads and writes the text box itself rather than the configuration. Once
        /// BindToConfiguration has run, a write here reaches the configuration through the
        /// OnPropertyChanged binding.
        /// </summary>
        public string DatabaseFilePath
        {
            get
            {
                return txtDatabase.Text;
            }
            set
            {
                txtDatabase.Text = value;
            }
        }

        /// <summary>
        /// Returns the file name part of the configured path, or "" when that path is null or
        /// empty.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                string ret = "";

                if (!string.IsNullOrEmpty(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath))
                {
                    ret = FileUtils.GetFileName(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath);
                }
                return ret;
            }
            set
            {
                
            }
        }
        

        /// <summary>
        /// Returns "" when no path is configured. DataProviderType and DatabaseType are both
        /// derived from this value.
        /// </summary>
        public string DatabaseExtension
        {
            get
            {
                string ret = "";
                if (!string.IsNullOrEmpty(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath))
                {
                    ret = FileUtils.GetExtension(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath);
                }
                return ret;
            }
        }

        public string DatabaseDirectory
        {
            get
            {
                string ret = "";

                if (!string.IsNullOrEmpty(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath))
                {
                    ret = FileUtils.GetDirectoryPath(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath);
                }

                return ret;
            }
        }

        /// <summary>
        /// Recomputed from the extension on every read, so it changes as soon as the configured
        /// path changes.
        /// </summary>
        public DataProviderType DataProviderType
        {
            get
            {

                return DataProviderTypes.FromDatabaseExtension(DatabaseExtension, false);
            }
        }


        public DatabaseType DatabaseType
        {
            get
            {
                return DatabaseTypes.FromDatabaseExtension(DatabaseExtension, false);
            }
        }

        /// <summary>
        /// Builds a new connection string manager on every read, using the DLL path from the
        /// configuration and the current type, directory and name. This is the only place the
        /// configuration is cast to IDatabaseTableChooserConfiguration.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                IConnectionStringManager connectionStringManager = ConnectionStringManagerFactory.GetConnectionStringManager(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DatabaseType, DatabaseDirectory, DatabaseName);

                return connectionStringManager.GetConnectionString(DataProviderType);
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Setting TopLevel to false lets the form be added to another control's Controls
        /// collection and shown inside it.
        /// </summary>
        public PanelDatabaseChooserAccess(IDatabaseChooserConfiguration databaseChooserConfiguration)            
        {
            InitializeComponent();

            this.TopMost = false;
            this.TopLevel = false;

            DatabaseChooserConfiguration = databaseChooserConfiguration;
            MyName = "Access";
        }
        #endregion

        #region Binding

        /// <summary>
        /// Existing bindings are cleared first because this runs each time the form becomes
        /// visible, and adding a second binding to the same control property throws. The table list
        /// is filled only when CheckConnection(false) passes, and no message is shown when it
        /// fails. The table box is bound after the list is filled, so the configured Table replaces
        /// the first-item selection that UpdateTableList makes.
        /// </summary>
        public void BindToConfiguration()
        {
            txtDatabase.DataBindings.Clear();
            txtDatabase.DataBindings.Add("Text", DatabaseChooserConfiguration, "DatabaseFilePath", true, DataSourceUpdateMode.OnPropertyChanged);

            cboTables.Items.Clear();

            if (CheckConnection(false))
            {
                UpdateTableList();
            }

            cboTables.DataBindings.Clear();
            cboTables.DataBindings.Add("Text", DatabaseChooserConfiguration, "Table", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion

        /// <summary>
        /// The current text, when present, is passed as the dialog's starting location.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {

            string iniDir = null;
            string choice = null;

            

            try
            {
                if (!string.IsNullOrEmpty(txtDatabase.Text))
                {
                    iniDir = txtDatabase.Text;
                }

                choice = FileBrowserUtils.BrowseAndSelectOpenFile(FileBrowserUtils.TYPE_ACCESS_DATABASE_2007 + "|" + FileBrowserUtils.TYPE_DATABASE, "Select database", iniDir);
                if (!StringUtils.IsEmpty(choice))
                {
                    // The text is set before UpdateTableList runs because the binding copies it
                    // into the configuration path, and UpdateTableList derives its connection from
                    // that path.
                    txtDatabase.Text = choice;
                    UpdateTableList();
                }
            }
            catch (Exception exc)
            {
                // This also catches the wrapped exception that UpdateTableList rethrows.
                MessageBox.Show("There was an error selecting database: " + choice + System.Environment.NewLine + exc.Message);
            }

        }

        /// <summary>
        /// Clears the list, then fills it and selects the first table. A null result or an empty
        /// array leaves the list empty with nothing selected. Any failure is rethrown with a
        /// prefixed message, so callers must catch it, as the browse handler and the visibility
        /// handler do.
        /// </summary>
        public void UpdateTableList()
        {
           
           ISchemaManager databaseManager = null;
            try
            {
                cboTables.Items.Clear();

                // Casts the configuration to the concrete DatabaseChooserConfiguration class, not
                // to an interface.
                databaseManager = SchemaManagerFactory.GetSchemaManager(((DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ConnectionString);

                string[] tables = databaseManager.GetTables();

                if (tables != null)
                {
                    cboTables.Items.AddRange(tables);

                    if (tables.Length > 0)
                    {
                        cboTables.SelectedIndex = 0;
                    }
                }

            }
            catch (Exception exc)
            {
                string msg = "Error getting database tables: " + exc.Message;

                throw new Exception(msg, exc);
            }
        }

        private void txtDatabase_TextChanged(object sender, EventArgs e)
        {

        }

       
        /// <summary>
        /// Uses the same lookup as UpdateTableList but leaves the combo box untouched. On failure
        /// it shows a message and returns null.
        /// </summary>
        public string[] GetTables()
        {
            ISchemaManager databaseManager = null;
            string[] databaseArray = null;
            try
            {
                databaseManager = SchemaManagerFactory.GetSchemaManager(((DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ConnectionString);
                databaseArray = databaseManager.GetTables();
            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred getting tables: " + exc.Message);
            }

            return databaseArray;
        }

        /// <summary>
        /// Only the first check that fails sets the result and its message. For example, an empty
        /// path returns false and, when showError is true, shows "Database is missing" without
        /// testing the file. The path checks read the text box, while the data source manager is
        /// built from the configuration's path before any check runs.
        /// </summary>
        public bool CheckConnection(bool showError)
        {
            bool ret = true;

            IDataSourceManager dataSourceManager = new DataSourceManager(((DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, DatabaseDirectory, DatabaseName, "", "");

            string prefixMessage = "";

            if (string.IsNullOrEmpty(DatabaseFilePath))
            {
                ret = false;
                if (showError)
                {
                    MessageBox.Show(prefixMessage + "Database is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            else if (!FileUtils.FileExists(DatabaseFilePath))
            {
                ret = false;
                if (showError)
                {
                    MessageBox.Show(prefixMessage + "Database does not exist", "Input field error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            else if (!dataSourceManager.Validate(DatabaseType, DatabaseFilePath))
            {
                ret = false;
                if (showError)
                {
                    MessageBox.Show(prefixMessage + "Database connection failed", "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }

            return ret;
        }

        /// <summary>
        /// Copies the text box path, plus the provider type, database type and connection string
        /// derived from its extension, into the configuration, and then raises DatabaseSelected.
        /// The extension is taken from the file name part of the path.
        /// </summary>
        private void cboDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {

            string fullDatabaseFileName = txtDatabase.Text;
            string databaseDirectory = FileUtils.GetDirectoryPath(fullDatabaseFileName);
            string databaseFileName = FileUtils.GetFileName(fullDatabaseFileName);
            string databaseExtension = FileUtils.GetExtension(databaseFileName);

            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath = fullDatabaseFileName;
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DataProviderType = DataProviderTypes.FromDatabaseExtension(databaseExtension);
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseType = DatabaseTypes.FromDatabaseExtension(databaseExtension);
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseConnectionString = ConnectionStringManagerFactory.GetConnectionStringManager(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseType, databaseDirectory, databaseFileName).GetConnectionString(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DataProviderType);

            // The event is raised only when it has at least one subscriber.
            if (DatabaseSelected != null)
            {
                DatabaseSelected();
            }
        }

        /// <summary>
        /// Showing the form rebinds it and reloads the tables. Hiding it empties the table list.
        /// </summary>
        private void PanelAccessDatabaseSimple_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (Visible)
                {
                    BindToConfiguration();
                }
                else
                {
                    // The bound path box is left as it is, so the chosen path stays in the
                    // configuration.
                    cboTables.Items.Clear();
                }
            }
            catch (Exception exc)
            {
                // Errors from binding, including those rethrown by UpdateTableList, are shown here
                // so they do not escape the event handler.
                MessageBox.Show("An exception occurred in PanelAccessDatabaseSimple_VisibleChanged: " + exc.Message);
            }
        }

        /// <summary>
        /// Raised after the configuration has been updated from a database selection.
        /// </summary>
        public event DatabaseSelectedHandler DatabaseSelected;
    }
}
