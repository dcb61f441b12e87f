/*
 * Lets the user pick a Teradata server, user name, password, database and table, and writes each
 * choice into a shared IDatabaseTableChooserConfiguration. Control moves as a cascade of control
 * events: LoadCredentials lists the stored servers, a server lists its stored user names, a
 * remembered password loads the databases, a database loads its tables, and a table raises
 * TableSelected. The SetSelected methods copy control values into the configuration before each
 * CheckConnection, because CheckConnection and ConnectionString read the configuration, not the
 * controls. ClearForm sets ConnectionIsDirty and CheckConnection clears it, so that flag decides
 * whether a real validation runs.
 */
using System;
using System.Collections.Generic;

using System.Data;

using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Data.DataTables;
using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Configurations;
using System.Diagnostics;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Forms.Utils.ComboBoxes;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.SqlServer;


namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableChoosers
{
    public partial class PanelDatabaseTableChooserTeradata : Form, IDatabaseTableChooserPanel
    {
        #region Properties

        /// <summary>
        /// Shared with the caller and the single store of the current choice; ConnectionString and
        /// CheckConnection read server, database, user name and password from here, never from the
        /// controls.
        /// </summary>
        public IDatabaseTableChooserConfiguration DatabaseChooserConfiguration { get; set; }

        object IDatabaseChooserPanel.DatabaseChooserConfiguration
        {
            get { return DatabaseChooserConfiguration; }
            // A non-null value that does not implement IDatabaseTableChooserConfiguration makes
            // this cast throw InvalidCastException.
            set { DatabaseChooserConfiguration = (IDatabaseTableChooserConfiguration)value; }
        }

        public TraceSource MyTraceSource { get; set; }

        public string MyName { get; set; }

        public bool IsBinding { get; set; }

        /// <summary>
        /// ClearForm sets this to true and CheckConnection sets it back to false after one pass;
        /// while it is false, CheckConnection returns true without checking anything.
        /// </summary>
        public bool ConnectionIsDirty { get; set; }

        public  string ConnectionString
        {
            get
            {
                // Rebuilt on every read from the configuration's current values, so the
                // SetSelected methods must run first for typed or selected control text to take
                // effect.
                IConnectionStringManager mgr = new ConnectionStringManager(DatabaseChooserConfiguration.PathToDatabaseDLLs, DatabaseType, DatabaseChooserConfiguration.DatabaseServer, DatabaseChooserConfiguration.DatabaseName, DatabaseChooserConfiguration.DatabaseUserName, DatabaseChooserConfiguration.DatabasePassword);
                return mgr.GetConnectionString(DataProviderType);
            }
        }

        public DataProviderType DataProviderType
        {
            get
            {
                return DataProviderType.Teradata;
            }
        }

        public DatabaseType DatabaseType
        {
            get
            {
                return DatabaseType.Teradata;
            }
        }

        public string Table
        {
            get
            {
                // Filled by SetSelectedTable when the user picks an entry in cboTables.
                return DatabaseChooserConfiguration.Table;
            }
        }


        /// <summary>
        /// UpdateDatabaseList replaces this and ClearForm sets it to null; while it is null,
        /// GetDatabases and GetTables throw inside their try blocks and show a message box instead.
        /// </summary>
        public ISchemaManager SchemaManager { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised only from cboTables_SelectedIndexChanged, after the configuration's connection
        /// string has been set.
        /// </summary>
        public event TableSelectedHandler TableSelected;

        #endregion

        #region Public Methods


        public PanelDatabaseTableChooserTeradata(IDatabaseTableChooserConfiguration databaseChooserConfiguration)
        {
            InitializeComponent();

            TopMost = false;
            // A form with TopLevel set to false can be added to another container's Controls like
            // an ordinary panel; a top-level form cannot.
            TopLevel = false;

            DatabaseChooserConfiguration = databaseChooserConfiguration;

            MyName = "Teradata";
        }


        public void BindToConfiguration()
        {

            try
            {
                // LoadCredentials catches its own exceptions, so this catch only sees what escapes
                // from it.
                LoadCredentials();	 
            }
            catch (Exception ex)
            {
                MessageBox.Show("An exception occurred binding to configuration: " + ex.Message);
            }
        }

        public void ClearForm()
        {
            // Clears everything, including the user name list and the password.
            ClearForm(true, true);

        }

        public void ClearForm(bool clearUserNames)
        {
            ClearForm(clearUserNames, true);
        }

        /// <summary>
        /// clearUserNames also forces the password to clear. The database and table lists are
        /// always emptied and the configuration's DatabaseName is always blanked. Example:
        /// ClearForm(false, false) keeps the user name and password but drops both lists and marks
        /// the connection dirty.
        /// </summary>
        public void ClearForm(bool clearUserNames, bool clearPasswords)
        {

            try
            {

                if (clearUserNames)
                {
                    cboUserName.Items.Clear();
                    cboUserName.Text = "";
                }

                if (clearUserNames || clearPasswords)
                {
                    txtPassword.Clear();
                }

                cboDatabases.Items.Clear();
                cboDatabases.Text = "";

                cboTables.Items.Clear();
                cboTables.Text = "";

                // With DatabaseName blank, any CheckConnection call with mustHaveDatabase set to
                // true fails until a database is chosen again.
                DatabaseChooserConfiguration.DatabaseName = "";
                
                SchemaManager = null;
                // Forces the next CheckConnection to validate again instead of returning true
                // straight away.
                ConnectionIsDirty = true;
            }
            catch (Exception exc)
            {
                string msg = "An error occurred in ClearForm: " + exc.Message;
               MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error); ;
            }
        }


        private void SetSelectedTable()
        {
            // The three setters form a chain: setting the table also copies the database, then the
            // server, user name and password.
            DatabaseChooserConfiguration.Table = cboTables.Text;
            SetSelectedDatabase();

        }

        private void SetSelectedDatabase()
        {
            DatabaseChooserConfiguration.DatabaseName = cboDatabases.Text;
            SetSelectedServer();

        }

        private void SetSelectedServer()
        {
            try
            {
                // Also stamps the Teradata provider and database type, which CheckConnection tests
                // before validating.
                DatabaseChooserConfiguration.DatabasePassword = txtPassword.Text;
                DatabaseChooserConfiguration.DatabaseServer = cboServer.Text;
                DatabaseChooserConfiguration.DatabaseUserName = cboUserName.Text;
                DatabaseChooserConfiguration.DataProviderType =DataProviderType;
                DatabaseChooserConfiguration.DatabaseType = DatabaseType;
            }
            catch (Exception exc)
            {
                // Wraps the error with the method name; callers catch it in their own handlers.
                throw new Exception("Error in SetSelectedServer: " + exc.Message, exc);
            }
        }

        

        #endregion

        #region Event Methods

        private void cboServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Empties the user name list and the password, so users stored for the previous
                // server do not remain.
                ClearForm(true);

                foreach (DatabaseServerCredentials cred in DatabaseChooserConfiguration.StoredDatabasesServerCredentials)
                {
                    // Matching ignores case, so a stored server "TD1" also matches the typed text
                    // "td1".
                    if (String.Compare(cboServer.Text, cred.DatabaseServer, true) == 0)
                    {
                        cboUserName.Items.Add(cred.DatabaseUserName);
                    }

                }

                if (cboUserName.Items.Count > 0)
                {
                    // Moving from no selection to index 0 raises cboUserName_SelectedIndexChanged,
                    // which may fill in a remembered password.
                    cboUserName.SelectedIndex = 0;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred in cboServer_SelectedIndexChanged: " + exc.Message);
            }
        }


        /// <summary>
        /// Acts on every stored credential whose server and user name both match the current text,
        /// ignoring case. Unlike the other handlers it has no try/catch, so exceptions reach the
        /// caller.
        /// </summary>
        private void cboUserName_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (DatabaseServerCredentials cred in DatabaseChooserConfiguration.StoredDatabasesServerCredentials)
            {
                if (String.Compare(cboServer.Text, cred.DatabaseServer, true) == 0)
                    {
                        if (String.Compare(cboUserName.Text, cred.DatabaseUserName, true) == 0)
                        {
                            if (cred.RememberPassword)
                            {
                                // The configuration's key, bytes and IV are copied onto the
                                // credential before its password is decrypted.
                                cred.EncryptionKey = DatabaseChooserConfiguration.EncryptionKey;
                                cred.EncryptionBytes = DatabaseChooserConfiguration.EncryptionBytes;
                                cred.EncryptionIV = DatabaseChooserConfiguration.EncryptionIV;

                                // Setting Text in code does not raise KeyDown, so
                                // txtPassword_KeyDown does not clear the form here.
                                txtPassword.Text = cred.GetDecryptedPassword();
                                chkRememberPassword.Checked = true;
                                // The order matters: the password must be in the configuration
                                // first. ClearForm(false, false) then marks the connection dirty,
                                // so CheckConnection really validates, without requiring a
                                // database, before the database list is loaded.
                                SetSelectedServer();

                                ClearForm(false, false);
                                if ( CheckConnection(true, false, false))
                                {
                                    UpdateDatabaseList();
                                }
                            }
                            else
                            {
                                // The password box is left as it is, and the user has to type the
                                // password.
                                chkRememberPassword.Checked = false;
                            }
                        }
                    }
            }
        }



        /// <summary>
        /// Opening the database list first records the entered credentials. An unknown server and
        /// user pair is added, and a known pair is updated. Then the whole configuration is saved
        /// to file before the connection is checked and the databases are listed.
        /// </summary>
        private void cboDatabases_DropDown(object sender, EventArgs e)
        {
            try
            {

                if (!CredentialIsStored(cboServer.Text, cboUserName.Text))
                {
                    AddCredential(DatabaseType, DataProviderType, cboServer.Text, cboUserName.Text, txtPassword.Text, chkRememberPassword.Checked);
                }
                else
                {
                    UpdateCredential(DatabaseType, DataProviderType, cboServer.Text, cboUserName.Text, txtPassword.Text, chkRememberPassword.Checked);
                }

                DatabaseChooserConfiguration.SaveToFile();
    
                SetSelectedServer();
                // When the connection is not dirty, CheckConnection returns true without checks,
                // so the database list is rebuilt on every drop-down.
                if (CheckConnection(true, false, false))
                {
                    bool success = UpdateDatabaseList();
                    if (!success)
                    {
                        // Also shown when the login works but no database names come back, because
                        // UpdateDatabaseList returns false for a null or empty list.
                        MessageBox.Show(this, "Login failed", "Login Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            
                ComboBoxUtils.SetComboScrollWidth(sender);

            }
            catch (Exception exc)
            {
                MessageBox.Show(this, "Error occurred: " + exc.Message, "Exception occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }

        /// <summary>
        /// Also raised when UpdateDatabaseList selects index 0, so loading databases loads the
        /// tables of the first one. UpdateTableList rethrows failures, and this catch shows them.
        /// </summary>
        private void cboDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetSelectedDatabase();

                // mustHaveDatabase is true here, so a dirty connection is validated against the
                // selected database, not the fallback name.
                if (CheckConnection(true, true, false))
                {
                    UpdateTableList();
                }
            }
            catch (Exception exc)
            {
                string msg = "An error occurred in cboDatabases_SelectedIndexChanged: " + exc.Message;
                MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Also raised when UpdateTableListInternal selects index 0, so the first table is chosen
        /// and TableSelected may fire without a user click.
        /// </summary>
        private void cboTables_SelectedIndexChanged(object sender, EventArgs e)
        {
           
            try
            {            
                SetSelectedTable();

                
                // Both the user name and the password must be set, or the event is silently not
                // raised.
                if (!String.IsNullOrEmpty(DatabaseChooserConfiguration.DatabaseUserName)
                    && !String.IsNullOrEmpty(DatabaseChooserConfiguration.DatabasePassword))
                {

                    if (CheckConnection(true, true, false))
                    {
                        // Built after SetSelectedTable, so it reflects the server, database and
                        // credentials chosen now.
                        DatabaseChooserConfiguration.DatabaseConnectionString = ConnectionString;

                        if (TableSelected != null)
                        {
                            TableSelected();
                        }

                    }
                }
            }
            catch (Exception exc)
            {
                string msg = "An error occurred in cboTables_SelectedIndexChanged: " + exc.Message;
                MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// KeyDown fires for every key, including arrows, so any keystroke in the server box clears
        /// user names, passwords and lists.
        /// </summary>
        private void cboServer_KeyDown(object sender, KeyEventArgs e)
        {
            ClearForm();
        }

        private void cboUserName_KeyDown(object sender, KeyEventArgs e)
        {
            // Editing the user name keeps the list of user names but clears the password.
            ClearForm(false, true);
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Editing the password keeps the user name and password but drops the database and
            // table lists.
            ClearForm(false, false);
        }


        #endregion

        #region  Private Methods

        /// <summary>
        /// The chkOwnDB box chooses between all databases and only those the user owns. On failure
        /// it shows a message and returns null, which UpdateDatabaseList counts as failure.
        /// </summary>
        public string[] GetDatabases()
        {
            string[] databases = null;

            try
            {
                if (!chkOwnDB.Checked)
                {
                    databases = SchemaManager.GetDatabases(false);
                }
                else
                {
                    databases = SchemaManager.GetDatabases(false, DatabaseNameListingOptions.DatabasesIOwnerOnly);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred getting databases: " + exc.Message);
            }

            return databases;
        }

        /// <summary>
        /// Keeps only rows whose TABLE_SCHEMA equals the configured database name, ignoring case.
        /// Example: rows (SALES, ORDERS) and (HR, STAFF) with database "sales" give ["ORDERS"]. On
        /// error it returns the tables gathered so far, never null.
        /// </summary>
        public string[] GetTables()
        {
            List<string> tables = new List<string>();

            try
            {
                string databaseName = DatabaseChooserConfiguration.DatabaseName;
                DataTable dt = SchemaManager.GetTablesAsDataTable(databaseName, false);
                DataTableUtils.DisplayDataTable(dt);

                foreach (DataRow dr in dt.Rows)
                {
                    string val = Convert.ToString(dr["TABLE_SCHEMA"]);

                    if (String.Compare(val, databaseName, true) == 0)
                    {
                        string table = Convert.ToString(dr["TABLE_NAME"]);
                        tables.Add(table);
                    }
                }

            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred getting tables: " + exc.Message);
            }

            return tables.ToArray();
        }

        /// <summary>
        /// Closes an open schema manager, then creates and opens a new one from the current
        /// connection string. It returns true only when at least one database name is listed.
        /// Errors from the factory or Open are caught and give false.
        /// </summary>
        public bool UpdateDatabaseList()
        {
            bool success = false;

            try
            {
                if (SchemaManager != null)
                {
                    if (SchemaManager.Connection.State == ConnectionState.Open)
                    {
                        SchemaManager.Close();
                    }
                }

                SchemaManager = SchemaManagerFactory.GetSchemaManager(DatabaseChooserConfiguration.PathToDatabaseDLLs, DataProviderType, ConnectionString);
                SchemaManager.Open();

                if (CheckConnection(true, false, false))
                {
                    cboDatabases.Items.Clear();
                    string[] databases = GetDatabases();

                    if (databases != null)
                    {
                        if (databases.Length > 0)
                        {
                            cboDatabases.Items.AddRange(databases);
                            // Raises cboDatabases_SelectedIndexChanged, which loads that
                            // database's tables.
                            cboDatabases.SelectedIndex = 0;
                            success = true;
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                string error = "Error getting databases: " + exc.Message;
                MessageBox.Show("An exception occurred: " + error);
            }

            return success;
        }

        public void UpdateTableList()
        {
            // The bool result is dropped here; failures still arrive as exceptions.
            UpdateTableListInternal();
        }

        /// <summary>
        /// Whenever it returns, it returns true, even with no tables. Any failure is rethrown with
        /// a prefixed message.
        /// </summary>
        public bool UpdateTableListInternal()
        {
            bool success = false;

            try
            {
                cboTables.Items.Clear();
                string[] tables = GetTables();

                if (tables != null)
                {
                    cboTables.Items.AddRange(tables);
                    if (tables.Length > 0)
                    {
                        cboTables.SelectedIndex = 0;
                    }
                }

                success = true;
            }
            catch (Exception exc)
            {
                string error = "Error getting database tables: " + exc.Message;
                throw new Exception(error, exc);
            }

            return success;
        }

        /// <summary>
        /// Requires a database and does not leave the connection open.
        /// </summary>
        public bool CheckConnection(bool showError)
        {
                return CheckConnection(false, true, showError);

        }

        /// <summary>
        /// Requires a database.
        /// </summary>
        public bool CheckConnection(bool leaveOpen, bool showError)
        {
            return CheckConnection(leaveOpen, true, showError);
        }

        /// <summary>
        /// Runs only when ConnectionIsDirty is set; otherwise it returns true. It checks, in order,
        /// the database (when required), server, password and user name, and stops at the first
        /// blank field. Then it validates the login against the selected database, or against
        /// "master" when no database is required. Error boxes depend on showError, except on
        /// exceptions.
        /// </summary>
        public bool CheckConnection(bool leaveOpen, bool mustHaveDatabase, bool showError)
        {
            bool success = true;

            try
            {
                string tableName = "";

                if (ConnectionIsDirty)
                {

                    // Reads the type stored in the configuration, which SetSelectedServer sets;
                    // any other type gives false with no message.
                    if (DatabaseChooserConfiguration.DatabaseType == DatabaseType.Teradata)
                    {
                        string server = DatabaseChooserConfiguration.DatabaseServer;
                        string database = DatabaseChooserConfiguration.DatabaseName;
                        string userName = DatabaseChooserConfiguration.DatabaseUserName;
                        string password = DatabaseChooserConfiguration.DatabasePassword;

                        // Built before the field checks but used only by the Validate calls below.
                        IDataSourceManager mgr = new DataSourceManager(DatabaseChooserConfiguration.PathToDatabaseDLLs, DataProviderType, server, database, userName, password);

                        if (mustHaveDatabase)
                        {
                            if (String.IsNullOrEmpty(DatabaseChooserConfiguration.DatabaseName))
                            {
                                success = false;
                                if (showError)
                                    MessageBox.Show(tableName + "Database is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }

                        }
                        if (success)
                        {
                            if (String.IsNullOrEmpty(DatabaseChooserConfiguration.DatabaseServer))
                            {
                                success = false;
                                if (showError)
                                    MessageBox.Show(tableName + "Database server is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                            else if (String.IsNullOrEmpty(DatabaseChooserConfiguration.DatabasePassword))
                            {
                                success = false;
                                if (showError)
                                    MessageBox.Show(tableName + "Database password is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                            else if (String.IsNullOrEmpty(DatabaseChooserConfiguration.DatabaseUserName))
                            {
                                success = false;
                                if (showError)
                                    MessageBox.Show(tableName + "Database username is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                            }
                            else if (mustHaveDatabase)
                            {
                                if (!mgr.Validate(DatabaseType, DatabaseChooserConfiguration.DatabaseName))
                                {
                                    success = false;
                                    if (showError)
                                        MessageBox.Show(tableName + "Database login failed", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                }

                            }
                            else if (!mgr.Validate(DatabaseType, "master"))
                            {
                                success = false;
                                if (showError)
                                    MessageBox.Show(tableName + "Database login failed", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                            }
                        }
                    }
                    else
                    {
                        success = false;
                    }

                    // Cleared whatever the outcome, so after a failed check the next call returns
                    // true until ClearForm marks the connection dirty again.
                    ConnectionIsDirty = false;
                }
                else
                {
                    success = true;
                }
            }
            catch (Exception exc)
            {
                success = false;
                // Shown whatever the value of showError.
                MessageBox.Show("An exception occurred CheckConnection: " + exc.Message);
            }
     
            return success;
        }

        #endregion

        #region Control Methods

        /// <summary>
        /// Starts with ClearForm and then adds each server name once. Items.Contains compares
        /// strings exactly, so "TD1" and "td1" are both listed. Selecting index 0 starts the
        /// cascade into user names.
        /// </summary>
        private void LoadCredentials()
        {
            try
            {
                ClearForm();

                foreach (DatabaseServerCredentials databaseServerCredentials in DatabaseChooserConfiguration.StoredDatabasesServerCredentials)
                {

                    // ClearForm does not empty cboServer, so a second bind keeps earlier entries;
                    // the Contains test stops exact repeats.
                    if (cboServer.Items.Count > 0)
                    {
                        if (!cboServer.Items.Contains(databaseServerCredentials.DatabaseServer))
                        {
                            cboServer.Items.Add(databaseServerCredentials.DatabaseServer);
                        }
                    }
                    else
                    {
                        cboServer.Items.Add(databaseServerCredentials.DatabaseServer);
                    }
                }

                if (cboServer.Items.Count > 0)
                {
                    cboServer.SelectedIndex = 0;
                }


            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred binding to LoadCredentials: " + exc.Message);
            }

        }


        /// <summary>
        /// The new credential takes the configuration's encryption settings. The password is passed
        /// with shouldStorePassword, and the credential is appended to the stored list.
        /// </summary>
        private void AddCredential(DatabaseType databaseType, DataProviderType dataProviderType, string server, string userName, string password, bool shouldStorePassword)
        {

            DatabaseServerCredentials databaseServerCredentials = new DatabaseServerCredentials(DatabaseChooserConfiguration.EncryptionKey, DatabaseChooserConfiguration.EncryptionBytes, DatabaseChooserConfiguration.EncryptionIV);

            databaseServerCredentials.DatabaseType = databaseType;
            databaseServerCredentials.DataProviderType = dataProviderType;
            databaseServerCredentials.DatabaseServer = server;
            databaseServerCredentials.DatabaseUserName = userName;
            databaseServerCredentials.SetRememberedPassword(password, shouldStorePassword);

            AddCredential(databaseServerCredentials);
        }

        private void AddCredential(DatabaseServerCredentials databaseServerCredentials)
        {
            DatabaseChooserConfiguration.StoredDatabasesServerCredentials.Add(databaseServerCredentials);

        }

        /// <summary>
        /// Updates every stored entry matching the server and user name, ignoring case, and
        /// rewrites their spelling to the values given. It does nothing when none match.
        /// </summary>
        private void UpdateCredential(DatabaseType databaseType, DataProviderType dataProviderType, string server, string userName, string password, bool shouldStorePassword)
        {
            if (DatabaseChooserConfiguration.StoredDatabasesServerCredentials.Count > 0)
            {
                foreach (DatabaseServerCredentials serverCredentials in DatabaseChooserConfiguration.StoredDatabasesServerCredentials)
                {
                    if (String.Compare(server, serverCredentials.DatabaseServer, true) == 0)
                    {
                        if (String.Compare(userName, serverCredentials.DatabaseUserName, true) == 0)
                        {
                            serverCredentials.EncryptionKey = DatabaseChooserConfiguration.EncryptionKey;
                            serverCredentials.EncryptionBytes = DatabaseChooserConfiguration.EncryptionBytes;
                            serverCredentials.EncryptionIV = DatabaseChooserConfiguration.EncryptionIV;

                            serverCredentials.DatabaseType = databaseType;
                            serverCredentials.DataProviderType = dataProviderType;
                            serverCredentials.DatabaseServer = server;
                            serverCredentials.DatabaseUserName = userName;
                            serverCredentials.SetRememberedPassword(password, shouldStorePassword);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Returns the last matching entry, or null if none matches. It also copies the
        /// configuration's encryption settings onto that stored entry, so CredentialIsStored
        /// changes the entry as well.
        /// </summary>
        private DatabaseServerCredentials GetStoredCredential(string server, string userName)
        {
            DatabaseServerCredentials databaseServerCredentials = null;

            if (DatabaseChooserConfiguration.StoredDatabasesServerCredentials.Count > 0)
            {
                foreach (DatabaseServerCredentials copy in DatabaseChooserConfiguration.StoredDatabasesServerCredentials)
                {
                    if (String.Compare(server, copy.DatabaseServer, true) == 0)
                    {
                        if (String.Compare(userName, copy.DatabaseUserName, true) == 0)
                        {
                            databaseServerCredentials = copy;
                            databaseServerCredentials.EncryptionKey = DatabaseChooserConfiguration.EncryptionKey;
                            databaseServerCredentials.EncryptionBytes = DatabaseChooserConfiguration.EncryptionBytes;
                            databaseServerCredentials.EncryptionIV = DatabaseChooserConfiguration.EncryptionIV;

                        }
                    }
                }
            }
            return databaseServerCredentials;
        }


        private bool CredentialIsStored(string server, string userName)
        {
            return (GetStoredCredential(server, userName) != null);
        }

        #endregion

        private void cboTables_DropDown(object sender, EventArgs e)
        {
            // Runs when the table list opens, passing the combo box to the shared helper just as
            // the database drop-down does.
            ComboBoxUtils.SetComboScrollWidth(sender);
        }
  
   


    }
}
