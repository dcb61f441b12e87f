/*
 * Lets the user pick a SQL Server server, login, database and table, and writes each choice into a
 * shared chooser configuration. Choices cascade through change events: a server fills the user
 * names from stored credentials, a user with a remembered password loads the database list, a
 * database loads its tables, and a table raises TableSelected. Each level is written back into the
 * configuration before CheckConnection reads it, so connection checks and ConnectionString always
 * work from the configuration rather than from the controls. Credentials are added or updated and
 * the configuration is saved when the database list is opened.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Configurations;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableChoosers
{
    public partial class PanelDatabaseTableChooserSqlServer : Form, IDatabaseTableChooserPanel
    {
        #region Properties

        /// <summary>
        /// Typed as object but cast to IDatabaseTableChooserConfiguration on every use, so it must
        /// hold an implementation of that interface and must not be null before any handler or
        /// property runs; the constructor sets it.
        /// </summary>
        public object DatabaseChooserConfiguration { get; set; }

        public TraceSource MyTraceSource { get; set; }

        public string MyName { get; set; }
       
        public bool IsBinding { get; set; }

        /// <summary>
        /// Builds a new ConnectionStringManager on each read from the configuration's server,
        /// database name, user name and password, not from the controls. A SetSelected method must
        /// run first or the string reflects stale values.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                IConnectionStringManager csm = new ConnectionStringManager(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DatabaseType, ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer,
                    ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseName,
                    ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName, ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword, null);
                return csm.GetConnectionString(DataProviderType);
            }
        }

        /// <summary>
        /// Fixed to SqlServer; SetSelectedServer copies it into the configuration, and
        /// ConnectionString and the schema lookups use it to pick the provider.
        /// </summary>
        public DataProviderType DataProviderType
        {
            get
            {
                return DataProviderType.SqlServer;
            }
        }

        /// <summary>
        /// Fixed to SqlServer; SetSelectedServer copies it into the configuration, which is what
        /// lets CheckConnection get past its database type test.
        /// </summary>
        public DatabaseType DatabaseType
        {
            get
            {
                return DatabaseType.SqlServer;
            }
        }

        /// <summary>
        /// Read from the configuration, so it is only the chosen table after SetSelectedTable has
        /// run for the current selection.
        /// </summary>
        public string Table
        {
            get
            {
                return ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).Table;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The configuration is stored without a null check; every later member casts and
        /// dereferences it.
        /// </summary>
        public PanelDatabaseTableChooserSqlServer(IDatabaseTableChooserConfiguration databaseChooserConfiguration)
        {
            InitializeComponent();

            TopMost = false;
            // A WinForms Form must have TopLevel set to false before it can be added as a child to
            // another control's Controls collection, which lets this form act as an embedded
            // panel.
            TopLevel = false;

            DatabaseChooserConfiguration = databaseChooserConfiguration;

            MyName = "SqlServer";
           
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Raised only from cboTables_SelectedIndexChanged, after the database login has been
        /// validated and DatabaseConnectionString has been stored in the configuration.
        /// </summary>
        public event TableSelectedHandler TableSelected;

        /// <summary>
        /// Entry point after a configuration has been set: LoadCredentials rebuilds the server list
        /// and selects the first server, which starts the whole selection cascade.
        /// </summary>
        public void BindToConfiguration()
        {
            try
            {
                LoadCredentials();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An exception occurred binding to configuration: " + ex.Message);
            }
        }

        public void ClearForm()
        {
            ClearForm(true, true);
        }

        public void ClearForm(bool clearUserNames)
        {
            ClearForm(clearUserNames, true);
        }
        /// <summary>
        /// Database and table lists, their text and the configuration's DatabaseName are always
        /// cleared. User names are cleared only when clearUserNames is set, and the password when
        /// either flag is set. For example, (false, true) keeps user names but clears the password,
        /// while (false, false) keeps both.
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

                // Clearing the user names also clears the password, since a password without its
                // user name has no use.
                if (clearUserNames || clearPasswords)
                {
                    txtPassword.Clear();
                }

                cboDatabases.Items.Clear();
                cboDatabases.Text = "";

                cboTables.Items.Clear();
                cboTables.Text = "";

                ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseName = "";
            }
            catch (Exception exc)
            {
                string msg = "An error occurred in ClearForm: " + exc.Message;
                MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the table, then the database through SetSelectedDatabase, then the server fields,
        /// so choosing a table refreshes every level of the configuration from the controls.
        /// </summary>
        private void SetSelectedTable()
        {
            ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).Table = cboTables.Text;
            SetSelectedDatabase();
        }

        private void SetSelectedDatabase()
        {
            ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseName = cboDatabases.Text;
            SetSelectedServer();
        }

        /// <summary>
        /// Besides the text fields, this copies DataProviderType and DatabaseType into the
        /// configuration; CheckConnection returns false until DatabaseType there is SqlServer.
        /// </summary>
        private void SetSelectedServer()
        {


            ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword = txtPassword.Text;
            ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer = cboServer.Text;
            ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName = cboUserName.Text;
            ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DataProviderType = this.DataProviderType;
            ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseType = this.DatabaseType;
        }
        #endregion

        #region Events

        /// <summary>
        /// Rebuilds the user name list for the newly chosen server from the stored credentials.
        /// </summary>
        private void cboServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Clears user names, password, databases, tables and the configuration's
                // DatabaseName so nothing from the previous server remains.
                ClearForm();

                foreach (DatabaseServerCredentials databaseServerCredentials in ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    // Case-insensitive compare, so stored server names that differ from the box
                    // text only in case still match.
                    if (string.Compare(cboServer.Text, databaseServerCredentials.DatabaseServer, true) == 0)
                    {
                        cboUserName.Items.Add(databaseServerCredentials.DatabaseUserName);
                    }
                }

                if (cboUserName.Items.Count > 0)
                {
                    // Setting the index programmatically raises cboUserName_SelectedIndexChanged,
                    // which may fill in a remembered password and load the databases.
                    cboUserName.SelectedIndex = 0;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred in cboServer_SelectedIndexChanged: " + exc.Message);
            }
        }

        /// <summary>
        /// Looks for stored credentials matching both server and user name case-insensitively. With
        /// a remembered password it fills the password box and loads the database list; otherwise
        /// it only unchecks the remember box. Any exception here reaches the caller, since this
        /// handler has no try block.
        /// </summary>
        private void cboUserName_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (DatabaseServerCredentials databaseServerCredentials in ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
            {
                if (string.Compare(cboServer.Text, databaseServerCredentials.DatabaseServer, true) == 0 &&
                        string.Compare(cboUserName.Text, databaseServerCredentials.DatabaseUserName, true) == 0)
                {


                    if (databaseServerCredentials.RememberPassword)
                    {
                        // The key, bytes and IV are copied from the configuration onto the
                        // credential before GetDecryptedPassword is called, so the credential
                        // decrypts with the configuration's current values.
                        databaseServerCredentials.EncryptionKey = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).EncryptionKey;
                        databaseServerCredentials.EncryptionBytes = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).EncryptionBytes;
                        databaseServerCredentials.EncryptionIV = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).EncryptionIV;

                        this.txtPassword.Text = databaseServerCredentials.GetDecryptedPassword();
                        this.chkRememberPassword.Checked = true;

                        // The server fields are written first so CheckConnection sees the
                        // decrypted password; ClearForm(false, false) then empties the database
                        // and table lists without clearing the password it just filled in.
                        SetSelectedServer();
                        ClearForm(false, false);

                        // Passing false for mustHaveDatabase validates against master, because
                        // DatabaseName was cleared on the previous line.
                        if (CheckConnection(false, false))
                        {
                            UpdateDatabaseList();
                        }
                    }
                    else
                    {
                        // Any non-remembered match unchecks the box; the password box keeps
                        // whatever text it had.
                        chkRememberPassword.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Opening the database list adds the current server and user as a stored credential, or
        /// updates the matching entries, then saves the configuration file before trying the
        /// connection. A failed login still leaves the credential saved.
        /// </summary>
        private void cboDatabases_DropDown(object sender, EventArgs e)
        {
            try
            {

                // CredentialIsStored matches server and user name case-insensitively, so this
                // branch prevents a second entry for the same pair.
                if (!CredentialIsStored(cboServer.Text, cboUserName.Text))
                {
                    AddCredential(this.DatabaseType, this.DataProviderType, cboServer.Text, cboUserName.Text, txtPassword.Text, chkRememberPassword.Checked);
                }
                else
                {
                    UpdateCredential(this.DatabaseType, this.DataProviderType, cboServer.Text, cboUserName.Text, txtPassword.Text, chkRememberPassword.Checked);
                }

                ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).SaveToFile();

                // The configuration is updated from the controls after saving, so CheckConnection
                // and GetDatabases use the text currently typed.
                SetSelectedServer();

                if (CheckConnection(false, false))
                {
                    // UpdateDatabaseList returns false both when the lookup fails and when it
                    // finds no databases; either case is shown as "Login failed".
                    bool success = UpdateDatabaseList();

                    if (!success)
                    {
                        MessageBox.Show(this, "Login failed", "Login Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
                // Runs after the list has been refilled, so it works on the new items.
                VALREREL.ZenneLor.Common.Forms.Utils.ComboBoxes.ComboBoxUtils.SetComboScrollWidth(sender);
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, "Error occurred: " + exc.Message, "Exception occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the database and server fields, then loads tables only if a login to that
        /// specific database validates.
        /// </summary>
        private void cboDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetSelectedDatabase();

                // mustHaveDatabase is true here, so an empty database name fails before any login
                // is tried.
                if (CheckConnection(true, false))
                {
                    // UpdateTableList rethrows its errors wrapped; the catch below turns them into
                    // a message box.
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
        /// Final step of the cascade: stores the full selection, validates the login against the
        /// chosen database and, on success, stores the connection string and notifies subscribers.
        /// </summary>
        private void cboTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                SetSelectedTable();

                // User name and password are tested here before CheckConnection; the first empty
                // one stops the chain without any message.
                if (!string.IsNullOrEmpty(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName)
                    && !string.IsNullOrEmpty(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword)
                    && CheckConnection(true, false))
                {
                    ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseConnectionString = this.ConnectionString;

                    // The null check skips raising the event when nothing has subscribed.
                    if (TableSelected != null)
                    {
                        // raise the event to whomever might subscribe to this.
                        TableSelected();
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
        /// Any key in the server box clears everything, including user names and password, since
        /// they belonged to the previous server.
        /// </summary>
        private void cboServer_KeyDown(object sender, KeyEventArgs e)
        {
            ClearForm();
        }

        /// <summary>
        /// Any key in the user name box keeps the user name list but clears the password and the
        /// database and table lists.
        /// </summary>
        private void cboUserName_KeyDown(object sender, KeyEventArgs e)
        {
            ClearForm(false, true);
        }

        /// <summary>
        /// Any key in the password box keeps the password but clears the database and table lists
        /// and DatabaseName.
        /// </summary>
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            ClearForm(false, false);
        }

        #endregion

        #region Private Methods

        #region Tables

        /// <summary>
        /// The databases on the configured server, only those the user owns when chkOwnDB is
        /// checked. Returns null when the lookup failed; the error has already been shown.
        /// </summary>
        public string[] GetDatabases()
        {
            ISchemaManager schemaManager = null;
            string[] databases = null;
            try
            {
                // The configuration is cast to the concrete DatabaseChooserConfiguration type
                // here, not the interface; any cast or lookup failure is caught below and yields
                // null.
                schemaManager = SchemaManagerFactory.GetSchemaManager(((DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ConnectionString);
                // The chkOwnDB box chooses between the DatabasesIOwnerOnly and
                // DatabasesCurrentUserCanAccess listing options.
                databases = schemaManager.GetDatabases(chkOwnDB.Checked ? SqlServer.DatabaseNameListingOptions.DatabasesIOwnerOnly : SqlServer.DatabaseNameListingOptions.DatabasesCurrentUserCanAccess);
            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred getting databases: " + exc.Message);
            }

            return databases;
        }

        /// <summary>
        /// Lists the tables reachable through ConnectionString, which points at the configuration's
        /// current database. It returns null after showing a message if the lookup throws.
        /// </summary>
        public string[] GetTables()
        {
            ISchemaManager dsProvider = null;
            string[] tables = null;
            try
            {
                dsProvider = VALREREL.ZenneLor.Common.Databases.SchemaManagers.SchemaManagerFactory.GetSchemaManager(((DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ConnectionString);
                tables = dsProvider.GetTables();
            }
            catch (Exception exc)
            {

                MessageBox.Show("An exception occurred getting tables: " + exc.Message);
            }

            return tables;
        }

        /// <summary>
        /// Refills the database list when a login to master validates. It returns true only when at
        /// least one database was found and selected; it returns false for a failed check, a null
        /// result or an empty array.
        /// </summary>
        public bool UpdateDatabaseList()
        {
            bool success = false;



            try
            {
                if (CheckConnection(false, false))
                {
                    // The old list is cleared only after the connection check passes; if the check
                    // fails, the previous items stay.
                    cboDatabases.Items.Clear();
                    string[] databases = GetDatabases();
                    if (databases != null && databases.Length > 0)
                    {
                        cboDatabases.Items.AddRange(databases);
                        // Selecting index 0 raises cboDatabases_SelectedIndexChanged, which goes
                        // on to load tables and may select the first table.
                        cboDatabases.SelectedIndex = 0;
                        success = true;
                    }

                }
            }
            catch (Exception exc)
            {
                string msg = "Error getting databases: " + exc.Message;
                MessageBox.Show("An exception occurred: " + msg);
            }

            return success;
        }

        /// <summary>
        /// Refills the table list. A null result leaves it empty, and an empty array adds nothing
        /// and selects nothing.
        /// </summary>
        public void UpdateTableList()
        {
            try
            {
                cboTables.Items.Clear();
                string[] tables = GetTables();
                if (tables != null)
                {
                    cboTables.Items.AddRange(tables);
                    if (tables.Length > 0)
                    {
                        // Selecting the first table raises cboTables_SelectedIndexChanged, which
                        // may raise TableSelected.
                        cboTables.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception exc)
            {

                string msg = "Error getting database tables: " + exc.Message;
                // Unlike the other helpers, this wraps and rethrows instead of showing a message,
                // so its callers must catch.
                throw new Exception(msg, exc);
            }
        }
        #endregion

        /// <summary>
        /// The one-argument overload always requires a database name.
        /// </summary>
        public bool CheckConnection(bool showError)
        {
            return CheckConnection(true, showError);
        }

        /// <summary>
        /// Checks the configuration, not the controls, in a fixed order: database name (when
        /// required), server, password, user name, and only then a real login. The login targets
        /// the configured database when mustHaveDatabase is set and master otherwise. It returns
        /// false at once for a non-SqlServer DatabaseType, and exceptions are always shown whatever
        /// showError says.
        /// </summary>
        public bool CheckConnection(bool mustHaveDatabase, bool showError)
        {
            bool success = true;
            try
            {
                // caption stays empty, so every message shows only its own text.
                string caption = "";
                if (((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseType == DatabaseType.SqlServer)
                {
                    string server = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer;
                    string database = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseName;
                    string username = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName;
                    string password = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword;
                    // The manager is built before the field checks but used only by the Validate
                    // calls below.
                    IDataSourceManager dsProvider = new DataSourceManager(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, server, database, username, password, null);

                    if (mustHaveDatabase && String.IsNullOrEmpty(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseName))
                    {
                        success = false;
                        if (showError)
                        {
                            MessageBox.Show(caption + "Database is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                    }

                    if (success)
                    {
                        if (String.IsNullOrEmpty(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer))
                        {
                            success = false;
                            if (showError)
                            {
                                MessageBox.Show(caption + "Database server is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (String.IsNullOrEmpty(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword))
                        {
                            success = false;
                            if (showError)
                            {
                                MessageBox.Show(caption + "Database password is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (String.IsNullOrEmpty(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName))
                        {
                            success = false;
                            if (showError)
                            {
                                MessageBox.Show(caption + "Database username is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (mustHaveDatabase)
                        {
                            if (!dsProvider.Validate(DatabaseType, ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).DatabaseName))
                            {
                                success = false;
                                if (showError)
                                {
                                    MessageBox.Show(caption + "Database login failed", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                }
                            }
                        }
                        else
                        {
                            // master is used so that a login can be tested before any database has
                            // been chosen.
                            if (!dsProvider.Validate(DatabaseType, "master"))
                            {
                                success = false;
                                if (showError)
                                {
                                    MessageBox.Show(caption + "Database login failed", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                }
                            }

                        }
                    }
                }
                else
                {
                    success = false;
                }
            }
            catch (Exception exc)
            {
                success = false;
                MessageBox.Show("An exception occurred CheckConnection: " + exc.Message);
            }

            return success;
        }

        /// <summary>
        /// Clears the form, then adds each stored credential's server to the server list once,
        /// using the list's exact-match Contains. Selecting the first server raises
        /// cboServer_SelectedIndexChanged.
        /// </summary>
        private void LoadCredentials()
        {
            try
            {
                ClearForm();
                foreach (DatabaseServerCredentials databaseServerCredentials in ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    // Both branches add the server; the Contains check only runs once the list has
                    // items, so the first server is always added.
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
        /// Builds a credential with the configuration's encryption key, bytes and IV, then sets the
        /// type, server, user and password with its remember flag.
        /// </summary>
        private void AddCredential(DatabaseType databaseType, DataProviderType dataProviderType, string server, string userName, string password, bool shouldStorePassword)
        {


            DatabaseServerCredentials databaseServerCredentials =
                new DatabaseServerCredentials(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).EncryptionKey,
                ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).EncryptionBytes,
                ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).EncryptionIV
                );
            databaseServerCredentials.DatabaseType = databaseType;
            databaseServerCredentials.DataProviderType = dataProviderType;
            databaseServerCredentials.DatabaseServer = server;
            databaseServerCredentials.DatabaseUserName = userName;
            databaseServerCredentials.SetRememberedPassword(password, shouldStorePassword);

            // Appends without checking for duplicates; cboDatabases_DropDown calls this only after
            // CredentialIsStored returned false.
            AddCredential(databaseServerCredentials);
        }

        private void AddCredential(DatabaseServerCredentials databaseServerCredentials)
        {

            ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials.Add(databaseServerCredentials);
        }

        /// <summary>
        /// Updates every stored entry whose server and user name match case-insensitively,
        /// refreshing its encryption values, types and password. It also rewrites server and user
        /// name with the casing passed in.
        /// </summary>
        private void UpdateCredential(DatabaseType databaseType, DataProviderType dataProviderType, string server, string userName, string password, bool shouldStorePassword)
        {
            if (((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials.Count > 0)
            {
                foreach (DatabaseServerCredentials databaseServerCredentials in ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (string.Compare(server, databaseServerCredentials.DatabaseServer, true) == 0 && string.Compare(userName, databaseServerCredentials.DatabaseUserName, true) == 0)
                    {
                        databaseServerCredentials.EncryptionKey = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).EncryptionKey;
                        databaseServerCredentials.EncryptionBytes = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).EncryptionBytes;
                        databaseServerCredentials.EncryptionIV = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).EncryptionIV;
                        databaseServerCredentials.DatabaseType = databaseType;
                        databaseServerCredentials.DataProviderType = dataProviderType;
                        databaseServerCredentials.DatabaseServer = server;
                        databaseServerCredentials.DatabaseUserName = userName;
                        databaseServerCredentials.SetRememberedPassword(password, shouldStorePassword);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the last entry matching server and user name case-insensitively, or null when
        /// there is none.
        /// </summary>
        private DatabaseServerCredentials GetStoredCredential(string server, string userName)
        {
            DatabaseServerCredentials ret = null;
            if (((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials.Count > 0)
            {
                foreach (DatabaseServerCredentials databaseServerCredentials in ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (string.Compare(server, databaseServerCredentials.DatabaseServer, true) == 0 && string.Compare(userName, databaseServerCredentials.DatabaseUserName, true) == 0)
                    {
                        // Side effect: each match gets the configuration's current encryption key,
                        // bytes and IV, even when the caller only wants to know whether a match
                        // exists.
                        ret = databaseServerCredentials;
                        ret.EncryptionKey = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).EncryptionKey;
                        ret.EncryptionBytes = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).EncryptionBytes;
                        ret.EncryptionIV = ((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).EncryptionIV;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Uses GetStoredCredential, so it also sets the encryption values on any matching entry.
        /// </summary>
        private bool CredentialIsStored(string server, string userName)
        {
            return (GetStoredCredential(server, userName) != null);
        }

        #endregion

        /// <summary>
        /// The table list gets the same ComboBoxUtils.SetComboScrollWidth call each time it opens,
        /// but it is not reloaded as the database list is.
        /// </summary>
        private void cboTables_DropDown(object sender, EventArgs e)
        {
            VALREREL.ZenneLor.Common.Forms.Utils.ComboBoxes.ComboBoxUtils.SetComboScrollWidth(sender);
        }


   
    }
}
