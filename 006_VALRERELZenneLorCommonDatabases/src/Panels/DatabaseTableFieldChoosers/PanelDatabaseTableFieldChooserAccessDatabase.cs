/*
 * Embedded form for picking an Access database file, one of its tables and three columns labelled
 * Id, X and Y, with each input bound two-way to a configuration object. Database name, directory,
 * extension, provider and connection string are all derived on demand from the configured file
 * path, and every schema query opens and closes its own schema manager. BindToConfiguration binds
 * the path first, silently checks that the file opens, fills the table and field lists, and only
 * then binds the combos. Selecting a table, either by the user or by UpdateTableList picking the
 * first entry, reloads the three field lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Utils.Files;
using VALREREL.ZenneLor.Common.Utils.FileBrowsers;
using VALREREL.ZenneLor.Common.Utils.Strings;

namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableFieldChoosers
{
    public partial class PanelDatabaseTableFieldChooserAccessDatabase : Form, IDatabaseTableFieldChooserPanel
    {
        #region Properties

        /// <summary>
        /// Stored as object so it can serve as a data-binding source; members that need typed
        /// access cast it to IDatabaseTableChooserConfiguration.
        /// </summary>
        public object DatabaseChooserConfiguration
        {
            get;
            set;
        }

        public TraceSource MyTraceSource
        {
            get;
            set;
        }

        public string MyName
        {
            get;
            set;
        }

        /// <summary>
        /// Reads and writes the text box directly, whereas the derived properties below read the
        /// path from the configuration. The two agree once the OnPropertyChanged binding has copied
        /// the text into the configuration.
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
        /// Yields the file name from the configured path, or an empty string when no path is set;
        /// assigned values are ignored.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                string ret = "";
                if (!string.IsNullOrEmpty(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath))
                {
                    ret = FileUtils.GetFileName(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath);
                }
                return ret;
            }
            set
            {
            }
        }

        public string DatabaseExtension
        {
            get
            {
                string ret = "";
                if (!string.IsNullOrEmpty(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath))
                {
                    ret = FileUtils.GetExtension(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath);
                }
                return ret;
            }
        }

        public string DatabaseDirectory
        {
            get
            {
                string ret = "";
                if (!string.IsNullOrEmpty(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath))
                {
                    ret = FileUtils.GetDirectoryPath(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseFilePath);
                }
                return ret;
            }
        }

        /// <summary>
        /// Both the provider and the database type come from the file extension alone, so changing
        /// the path can change which provider is used for every later query.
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

        public string ConnectionString
        {
            get
            {
                // A new connection string is built each time it is read, from the configured DLL
                // path, the derived type, the directory and the file name.
                IConnectionStringManager m = ConnectionStringManagerFactory.GetConnectionStringManager(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DatabaseType, DatabaseDirectory, DatabaseName, null, null, null);
                return m.GetConnectionString(DataProviderType);
            }
        }

        /// <summary>
        /// The table comes from the configuration rather than from cboTables, so it follows the
        /// combo only through the binding added in BindToConfiguration.
        /// </summary>
        public string Table
        {
            get
            {
                return ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).Table;
            }
        }

        #endregion

        public PanelDatabaseTableFieldChooserAccessDatabase(IDatabaseTableChooserConfiguration databaseChooserConfiguration)
        {
            InitializeComponent();

            this.TopMost = false;
            this.TopLevel = false;

            this.DatabaseChooserConfiguration = databaseChooserConfiguration;

            // This fixed name is the value a container would compare with its type selector.
            MyName = "Access";

        }

        public void BindToConfiguration()
        {

            txtDatabase.DataBindings.Clear();
            // Binding the path first means the configuration's stored path is shown in the text
            // box before CheckConnection and the list refreshes use it.
            txtDatabase.DataBindings.Add("Text", DatabaseChooserConfiguration, "DatabaseFilePath", true, DataSourceUpdateMode.OnPropertyChanged);

            // With showError set to false no message boxes appear here; the lists are filled only
            // when the path is set, the file exists and validation succeeds.
            if (CheckConnection(false))
            {
                UpdateTableList();
                UpdateFieldList();
            }

            cboTables.DataBindings.Clear();
            // The combos are bound after their lists are filled, so the values stored in the
            // configuration are written into the combo text instead of being replaced by the
            // first-item defaults that UpdateTableList and UpdateFieldList select.
            cboTables.DataBindings.Add("Text", DatabaseChooserConfiguration, "Table", true, DataSourceUpdateMode.OnPropertyChanged);

            cboFieldId.DataBindings.Clear();
            cboFieldId.DataBindings.Add("Text", DatabaseChooserConfiguration, "FieldId", true, DataSourceUpdateMode.OnPropertyChanged);

            cboFieldX.DataBindings.Clear();
            cboFieldX.DataBindings.Add("Text", DatabaseChooserConfiguration, "FieldX", true, DataSourceUpdateMode.OnPropertyChanged);

            cboFieldY.DataBindings.Clear();
            cboFieldY.DataBindings.Add("Text", DatabaseChooserConfiguration, "FieldY", true, DataSourceUpdateMode.OnPropertyChanged);

        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            string initialDirectory = null;
            string file = null;

            try
            {

                // The current path, when present, is passed as the dialog's starting location.
                if (!string.IsNullOrEmpty(txtDatabase.Text))
                {
                    initialDirectory = txtDatabase.Text;
                }

                // The two file-type filters are joined with "|" to form a single dialog filter
                // string.
                file = FileBrowserUtils.BrowseAndSelectOpenFile(FileBrowserUtils.TYPE_ACCESS_DATABASE_2007 + "|" + FileBrowserUtils.TYPE_DATABASE, "Select database", initialDirectory);

                if (!StringUtils.IsEmpty(file))
                {
                    // Setting the text also updates the configuration through the binding, so
                    // UpdateTableList below connects to the newly chosen file.
                    txtDatabase.Text = file;
                    UpdateTableList();
                }
            }
            catch (Exception ee)
            {
                // Failures from UpdateTableList arrive here wrapped and are shown together with
                // the chosen path instead of leaving the click handler.
                MessageBox.Show("There was an error selecting database: " + file + Environment.NewLine + ee.Message);
            }
        }

        public void UpdateTableList()
        {
            ISchemaManager mySchemaManager = null;
            try
            {
                cboTables.Items.Clear();
                mySchemaManager = SchemaManagerFactory.GetSchemaManager(((Configurations.Interfaces.DatabaseChooserConfiguration)this.DatabaseChooserConfiguration).PathToDatabaseDLLs, this.DataProviderType, this.ConnectionString);
                mySchemaManager.Open();

                string[] tables = mySchemaManager.GetTables();
                if (tables != null)
                {
                    cboTables.Items.AddRange(tables);
                    if (tables.Length > 0)
                    {
                        // Choosing the first table raises cboTables_SelectedIndexChanged, which
                        // reloads the field lists straight away; when no tables are returned, the
                        // table and field combos stay empty.
                        cboTables.SelectedIndex = 0;
                    }

                }
            }
            catch (Exception e)
            {
                if (mySchemaManager != null && mySchemaManager.Connection != null && mySchemaManager.Connection.State != ConnectionState.Closed)
                {
                    mySchemaManager.Close();
                }

                string msg = "Error getting database tables: " + e.Message;
                // The error is rethrown with a prefix, for example "Error getting database tables:
                // " followed by the inner message, keeping the original as InnerException so
                // callers such as btnBrowse_Click can report it.
                throw new Exception(msg, e);
            }
            finally
            {
                // The finally block closes the connection only if it is still open, so a
                // connection the catch block already closed is not closed twice.
                if (mySchemaManager != null && mySchemaManager.Connection != null && mySchemaManager.Connection.State != ConnectionState.Closed)
                {
                    mySchemaManager.Close();
                }
            }
        }

        public void UpdateFieldList()
        {
            ISchemaManager mySchemaManager = null;
            try
            {
                cboFieldId.Items.Clear();
                cboFieldX.Items.Clear();
                cboFieldY.Items.Clear();

                // GetFields handles its own errors and returns null on failure; in that case, or
                // when the table has no columns, all three combos are left empty.
                string[] fields = GetFields();

                if (fields != null && fields.Length > 0)
                {
                    cboFieldId.Items.AddRange(fields);
                    // The same column list feeds all three combos, and each one defaults to the
                    // first column until its binding supplies a stored value.
                    cboFieldId.SelectedIndex = 0;

                    cboFieldX.Items.AddRange(fields);
                    cboFieldX.SelectedIndex = 0;

                    cboFieldY.Items.AddRange(fields);
                    cboFieldY.SelectedIndex = 0;
                }
            }
            catch (Exception e)
            {
                if (mySchemaManager != null && mySchemaManager.Connection != null && mySchemaManager.Connection.State != ConnectionState.Closed)
                {
                    mySchemaManager.Close();
                }

                string msg = "Error getting database fields: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (mySchemaManager != null && mySchemaManager.Connection != null && mySchemaManager.Connection.State != ConnectionState.Closed)
                {
                    mySchemaManager.Close();
                }
            }

        }

        public string[] GetFields()
        {
            ISchemaManager mySchemaManager = null;
            string[] fields = null;
            try
            {
                mySchemaManager = SchemaManagerFactory.GetSchemaManager(((Configurations.Interfaces.DatabaseChooserConfiguration)this.DatabaseChooserConfiguration).PathToDatabaseDLLs, this.DataProviderType, this.ConnectionString);
                mySchemaManager.Open();
                // Columns are read for the table held in the configuration; if a step fails, a
                // message is shown and null is returned instead of throwing.
                fields = mySchemaManager.GetColumnNames(this.Table);
            }
            catch (Exception e)
            {
                if (mySchemaManager != null && mySchemaManager.Connection != null && mySchemaManager.Connection.State != ConnectionState.Closed)
                {
                    mySchemaManager.Close();
                }
                MessageBox.Show("An exception occurred getting fields: " + e.Message);
            }
            finally
            {
                if (mySchemaManager != null && mySchemaManager.Connection != null && mySchemaManager.Connection.State != ConnectionState.Closed)
                {
                    mySchemaManager.Close();
                }
            }

            return fields;
        }

        private void txtDatabase_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Uses the same open, query and close pattern as GetFields, but for the table names of the
        /// current file, returning null after a message on failure.
        /// </summary>
        public string[] GetTables()
        {
            ISchemaManager mySchemaManager = null;
            string[] tables = null;
            try
            {
                mySchemaManager = SchemaManagerFactory.GetSchemaManager(((Configurations.Interfaces.DatabaseChooserConfiguration)this.DatabaseChooserConfiguration).PathToDatabaseDLLs, this.DataProviderType, this.ConnectionString);
                mySchemaManager.Open();
                tables = mySchemaManager.GetTables();
            }
            catch (Exception e)
            {
                if (mySchemaManager != null && mySchemaManager.Connection != null && mySchemaManager.Connection.State != ConnectionState.Closed)
                {
                    mySchemaManager.Close();
                }
                MessageBox.Show("An exception occurred getting tables: " + e.Message);
            }
            finally
            {
                if (mySchemaManager != null && mySchemaManager.Connection != null && mySchemaManager.Connection.State != ConnectionState.Closed)
                {
                    mySchemaManager.Close();
                }
            }

            return tables;
        }

        /// <summary>
        /// The checks run in order and stop at the first failure: empty path, then a missing file,
        /// then validation through the data-source manager. The result is true only when all three
        /// pass, and showError decides whether the failure is also reported in a message box.
        /// </summary>
        public bool CheckConnection(bool showError)
        {
            bool ret = true;

            IDataSourceManager myDataSourceManager = new DataSourceManager(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, this.DataProviderType, this.DatabaseDirectory, this.DatabaseName, "", "", null);

            string msgTitle = "";

            if (string.IsNullOrEmpty(DatabaseFilePath))
            {
                ret = false;
                if (showError)
                {
                    MessageBox.Show(msgTitle + "Database is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            else if (!FileUtils.FileExists(DatabaseFilePath))
            {
                ret = false;
                if (showError)
                {
                    MessageBox.Show(msgTitle + "Database does not exist", "Input field error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            else if (!myDataSourceManager.Validate(this.DatabaseType, this.DatabaseFilePath))
            {
                ret = false;
                if (showError)
                {
                    MessageBox.Show(msgTitle + "Database connection failed", "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }

            return ret;
        }

        private void cboTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This runs for user changes and also whenever UpdateTableList selects the first
            // table, keeping the field lists in step with the current table.
            UpdateFieldList();
        }

    }
}
