/*
 * Lets the user pick an Access database file and one of its tables, and keeps both in a shared
 * configuration object. The path box and table combo are bound to that configuration, so the
 * derived name, extension, directory, provider, database type and connection string all read the
 * configuration's path rather than the box. Becoming visible calls BindToConfiguration, which
 * binds the path, checks the file quietly with CheckConnection and fills the table list through
 * UpdateTableList; browsing for a file refills the list the same way. Picking a table writes the
 * path, provider, database type and connection string into the configuration and raises
 * TableSelected.
 */
using System;
using System.Diagnostics;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Utils.Files;
using VALREREL.ZenneLor.Common.Utils.FileBrowsers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Utils.Strings;

namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableChoosers
{
    public partial class PanelDatabaseTableChooserAccessDatabase : Form,IDatabaseTableChooserPanel, IDatabaseChooserPanel
    {
        /// <summary>
        /// Raised after a table pick has been written to the configuration; the container
        /// subscribes and relays it.
        /// </summary>
        public event TableSelectedHandler TableSelected;

        /// <summary>
        /// Typed as object, but every property below casts it to
        /// IDatabaseTableChooserConfiguration, so any other type, or null, makes those reads throw.
        /// </summary>
        public object DatabaseChooserConfiguration { get; set; }
        public TraceSource MyTraceSource { get; set; }
        public string MyName { get; set; }

        /// <summary>
        /// Reads and writes the text box directly; because the box is bound with OnPropertyChanged,
        /// a write here also reaches the configuration once BindToConfiguration has run.
        /// </summary>
        public string DatabaseFilePath
        {
            get { return txtDatabase.Text; }
            set { txtDatabase.Text = value; }
        }
        /// <summary>
        /// Derived from the configuration's path, not the text box, and empty while no path is set.
        /// The setter discards the value.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                string ret = "";
                if (!string.IsNullOrEmpty(((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).DatabaseFilePath))
                {
                     ret = VALREREL.ZenneLor.Common.Utils.Files.FileUtils.GetFileName(((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).DatabaseFilePath);
                }
                return ret;
            }
            set { }
        }
        /// <summary>
        /// Empty when no path is set; both the provider and the database type below are chosen from
        /// this value.
        /// </summary>
        public string DatabaseExtension
        {
            get
            {
                string ret = "";
                if (!string.IsNullOrEmpty(((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).DatabaseFilePath))
                {
                    ret = VALREREL.ZenneLor.Common.Utils.Files.FileUtils.GetExtension(((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).DatabaseFilePath);
                }
                return ret;
            }
        }
        /// <summary>
        /// Empty when no path is set; passed with DatabaseName to build the connection string and
        /// the data source manager.
        /// </summary>
        public string DatabaseDirectory
        {
            get
            {
                string ret = "";
                if (!string.IsNullOrEmpty(((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).DatabaseFilePath))
                {
                    ret = VALREREL.ZenneLor.Common.Utils.Files.FileUtils.GetDirectoryPath(((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).DatabaseFilePath);
                }
                return ret;
            }
        }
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
        /// Builds a new connection string on every read from the DLL path, database type, directory
        /// and file name, for the provider chosen by extension; nothing is cached, so it follows
        /// later path changes.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                IConnectionStringManager connectionStringManager = VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers.ConnectionStringManagerFactory.GetConnectionStringManager(((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).PathToDatabaseDLLs, DatabaseType, this.DatabaseDirectory, this.DatabaseName);
                return connectionStringManager.GetConnectionString(this.DataProviderType);
            }
        }
        public string Table
        {
            get
            {
                return ((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).Table;
            }
        }
        /// <summary>
        /// TopLevel must be false before the container adds this form to its control collection,
        /// since WinForms does not allow a top-level control to be added as a child.
        /// </summary>
        public PanelDatabaseTableChooserAccessDatabase(IDatabaseTableChooserConfiguration databaseChooserConfiguration)
        {
            InitializeComponent();
            this.TopMost = false;
            this.TopLevel = false;
            this.DatabaseChooserConfiguration = databaseChooserConfiguration;
            // The container lists this name in its type combo and matches the selected entry
            // against it to decide which panel to show.
            this.MyName = "Access";
        }


        /// <summary>
        /// The path binding comes first so the configuration's path is in place before
        /// CheckConnection and UpdateTableList read it, and the list is filled before the combo's
        /// Text is bound so the stored Table can match a listed item.
        /// </summary>
        public void BindToConfiguration()
        {
            // Cleared first because this runs each time the panel is shown, and adding a second
            // binding for the same property throws.
            txtDatabase.DataBindings.Clear();
            txtDatabase.DataBindings.Add("Text", DatabaseChooserConfiguration, "DatabaseFilePath", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            cboTables.Items.Clear();

            // Called with showError false so an empty or missing path just leaves the list empty,
            // with no message boxes.
            if (CheckConnection(false))
            {
                UpdateTableList();
            }

            cboTables.DataBindings.Clear();
            cboTables.DataBindings.Add("Text", DatabaseChooserConfiguration, "Table", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Any failure, including one rethrown by UpdateTableList, is shown in a message box
        /// instead of escaping the click.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            string currentFile = null;
            string returnedFile = null;
            try
            {

                // The current path, if any, becomes the dialog's starting file; otherwise null is
                // passed.
                if (!string.IsNullOrEmpty(txtDatabase.Text))
                {
                    currentFile = txtDatabase.Text;
                }

                returnedFile = FileBrowserUtils.BrowseAndSelectOpenFile(FileBrowserUtils.TYPE_ACCESS_DATABASE_2007 + "|" + FileBrowserUtils.TYPE_DATABASE, "Select database", currentFile);

                                // An empty result, as from a cancelled dialog, leaves the path and
                                // the table list unchanged.
                                if (!StringUtils.IsEmpty(returnedFile))
                {
                    // Setting the box pushes the path into the bound configuration first, which
                    // UpdateTableList relies on because the provider and connection string are
                    // derived from it.
                    txtDatabase.Text = returnedFile;
                    UpdateTableList();

                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("There was an error selecting database: " + returnedFile + Environment.NewLine + exc.Message);
            }
        }

        /// <summary>
        /// The list is cleared before the lookup so a failure leaves it empty rather than stale.
        /// Errors are wrapped with a clearer message and rethrown; the callers in this class catch
        /// and show them.
        /// </summary>
        public void UpdateTableList()
        {
            ISchemaManager dbSchemaManager = null;
            try
            {
                cboTables.Items.Clear();

                dbSchemaManager = SchemaManagerFactory.GetSchemaManager(((DatabaseChooserConfiguration)this.DatabaseChooserConfiguration).PathToDatabaseDLLs, this.DataProviderType, this.ConnectionString);

                string[] tables = dbSchemaManager.GetTables();
                if (tables != null && tables.Length > 0)
                {
                    cboTables.Items.AddRange(tables);
                    // Selecting the first table fires cboTables_SelectedIndexChanged, so loading a
                    // non-empty list also writes the configuration and raises TableSelected.
                    cboTables.SelectedIndex = 0;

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
        /// Same lookup as UpdateTableList but leaves the combo alone; on failure it shows the error
        /// and returns null instead of throwing.
        /// </summary>
        public string[] GetTables()
        {
            ISchemaManager dbSchemaManager = null;
            string[] ret = null;
            try
            {
                dbSchemaManager = SchemaManagerFactory.GetSchemaManager(((DatabaseChooserConfiguration)this.DatabaseChooserConfiguration).PathToDatabaseDLLs, this.DataProviderType, this.ConnectionString);

                ret = dbSchemaManager.GetTables();
            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred getting tables: " + exc.Message);
            }

            return ret;
        }

        /// <summary>
        /// Returns true only when the path is non-empty, the file exists and the data source
        /// manager validates it; checks stop at the first failure, and showError decides whether
        /// that failure appears in a message box.
        /// </summary>
        public bool CheckConnection(bool showError)
        {
            bool ret = true;

            IDataSourceManager dataSourceManager = new DataSourceManager(((DatabaseChooserConfiguration)this.DatabaseChooserConfiguration).PathToDatabaseDLLs, this.DataProviderType, this.DatabaseDirectory, this.DatabaseName);

            string errMsg = "";

            if (string.IsNullOrEmpty(this.DatabaseFilePath))
            {
                ret = false;
                if (showError)
                {
                    MessageBox.Show(errMsg + "Database is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
                if (!FileUtils.FileExists(this.DatabaseFilePath))
                {
                    ret = false;
                    if (showError)
                    {
                        MessageBox.Show(errMsg + "Database does not exist", "Input field error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    // Reached only for an existing file, so the manager is never asked to validate
                    // an empty or missing path.
                    if (!dataSourceManager.Validate(this.DatabaseType, this.DatabaseFilePath))
                    {
                        ret = false;

                        if (showError)
                        {
                            MessageBox.Show(errMsg + "Database connection failed", "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Takes the path from the box, then stores it with a provider, database type and
        /// connection string derived from its extension and parts, so the configuration is complete
        /// before listeners hear of the selection.
        /// </summary>
        private void cboTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            string databaseFilePath = txtDatabase.Text;
            string databaseDirectory = FileUtils.GetDirectoryPath(databaseFilePath);
            string databaseFile = FileUtils.GetFileName(databaseFilePath);
            string databaseExtension = FileUtils.GetExtension(databaseFile);

            ((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).DatabaseFilePath = databaseFilePath;
            ((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).DataProviderType = DataProviderTypes.FromDatabaseExtension(databaseExtension);
            ((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).DatabaseType = DatabaseTypes.FromDatabaseExtension(databaseExtension);
            ((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).DatabaseConnectionString = VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers.ConnectionStringManagerFactory.GetConnectionStringManager(((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).PathToDatabaseDLLs, ((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).DatabaseType, databaseDirectory, databaseFile).GetConnectionString(((IDatabaseTableChooserConfiguration)this.DatabaseChooserConfiguration).DataProviderType);

            // Skips raising the event when nothing has subscribed.
            if (this.TableSelected != null)
            {
                this.TableSelected();
            }
        }


        private void PanelAccessDatabaseSimple_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // Showing the panel rebinds it to the configuration. Hiding it clears the table
                // list but leaves the bound path box, so the chosen path stays in the
                // configuration. Exceptions are shown here so they do not escape the event.
                if (this.Visible)
                {
                    BindToConfiguration();
                }
                else
                {
                    cboTables.Items.Clear();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred in PanelAccessDatabaseSimple_VisibleChanged: " + exc.Message);
            }
        }
    
    }
}
