/*
 * Lets the user pick a Teradata server, user name, password and database, and writes the choices
 * into a shared configuration object that the panel's host reads. Stored credentials from the
 * configuration fill the server and user name lists. Choosing a user name with a remembered
 * password restores it and loads the database list at once. Opening the database list saves the
 * typed credential to file and logs in. Choosing a database raises DatabaseSelected. Every step
 * reads or writes that one configuration object, so SetSelectedServer must copy the current fields
 * into it before CheckConnection, ConnectionString or the schema calls see them.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseChoosers
{
    public partial class PanelDatabaseChooserTeradata : Form, VALREREL.ZenneLor.Common.Databases.Panels.Interfaces.IDatabaseChooserPanel, VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces.IConfigurationPanel
    {
        #region Properties


        #endregion

        #region Constructors

        /// <summary>
        /// The configuration object is kept as given and cast on each use, so it must implement
        /// IDatabaseChooserConfiguration. Some calls also cast it to
        /// IDatabaseTableChooserConfiguration or to the DatabaseChooserConfiguration class; a cast
        /// that does not fit throws InvalidCastException, which most callers catch and show in a
        /// message box.
        /// </summary>
        public PanelDatabaseChooserTeradata(VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces.IDatabaseChooserConfiguration databaseChooserConfiguration)
        {
            InitializeComponent();

            this.TopMost = false;
            // A Form with TopLevel false can be added as a child control, so the host can embed
            // this panel inside its own window.
            this.TopLevel = false;

            this.DatabaseChooserConfiguration = databaseChooserConfiguration;

            MyName = "Teradata";
        }




        #endregion

        #region BindToConfiguration

        /// <summary>
        /// The host calls this to fill the lists from stored credentials; any failure is shown in a
        /// message box rather than thrown to the caller.
        /// </summary>
        public void BindToConfiguration()
        {

            try
            {
                LoadCredentials();
            }
            catch (Exception e)
            {
                MessageBox.Show("An exception occurred binding to configuration: " + e.Message);
            }
        }







        #endregion

        #region ClearForm

        /// <summary>
        /// Full reset: user names, password, database list and the configured database name.
        /// </summary>
        public void ClearForm()
        {
            ClearForm(true, true);
        }

        /// <summary>
        /// Passwords are cleared even when clearUserNames is false, because this overload passes
        /// true for clearPasswords.
        /// </summary>
        public void ClearForm(bool clearUserNames)
        {
            ClearForm(clearUserNames, true);
        }

        /// <summary>
        /// The server list, and the server, user name and password already in the configuration,
        /// are left alone; only the configured DatabaseName is reset.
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

                // The password goes whenever user names go, so ClearForm(true, false) still
                // empties it; only ClearForm(false, false) keeps it.
                if (clearUserNames || clearPasswords)
                {
                    txtPassword.Clear();
                }

                // The database list and DatabaseName are always cleared, since any change to
                // server, user or password can change which databases are reachable.
                cboDatabases.Items.Clear();
                cboDatabases.Text = "";

                ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseName = "";
            }
            catch (Exception e)
            {
                string error = "An error occurred in ClearForm: " + e.Message;
                MessageBox.Show(this, error, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by SetSelectedDatabase after the configuration holds the full selection, so
        /// handlers can read server, user, password and database from it.
        /// </summary>
        public event DatabaseSelectedHandler DatabaseSelected;


        #endregion

        #region SetSelectedDatabase

        /// <summary>
        /// Runs when cboDatabases changes, including when UpdateDatabaseList picks the first entry,
        /// so a reload of the list also raises DatabaseSelected.
        /// </summary>
        private void SetSelectedDatabase()
        {
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseName = cboDatabases.Text;
            // The server fields are copied again so the configuration matches the form even if the
            // user edited them after the list was loaded.
            SetSelectedServer();
            if (DatabaseSelected != null)
            {
                DatabaseSelected();
            }
        }

        #endregion

        #region SetSelectedServer

        /// <summary>
        /// Copies the form's current server, user name and password, plus the fixed Teradata type
        /// and provider, into the configuration. CheckConnection returns false unless the
        /// configuration's DatabaseType is Teradata, so this must run before any connection check.
        /// </summary>
        private void SetSelectedServer()
        {
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword = txtPassword.Text;
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer = cboServer.Text;
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName = cboUserName.Text;
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DataProviderType = DataProviderType;
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseType = DatabaseType;
        }


        #endregion

        #region Control Event Handlers

        #region cboServer_SelectedIndexChanged

        private void cboServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The full reset empties the user name list, so only user names stored for the new
                // server are offered.
                ClearForm();
                foreach (VALREREL.ZenneLor.Common.Databases.Configurations.DatabaseServerCredentials sc in ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    // The third argument makes the match case-insensitive, so a server typed as
                    // "SRV" finds credentials stored as "srv".
                    if (string.Compare(cboServer.Text, sc.DatabaseServer, true) == 0)
                    {
                        cboUserName.Items.Add(sc.DatabaseUserName);
                    }
                }
                // Selecting the first user name raises cboUserName_SelectedIndexChanged, which may
                // restore its password and load databases. With no stored user names nothing is
                // selected and the fields stay empty.
                if (cboUserName.Items.Count > 0)
                {
                    cboUserName.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An exception occurred in cboServer_SelectedIndexChanged: " + ex.Message);
            }
        }

        #endregion

        #region cboUserName_SelectedIndexChanged

        /// <summary>
        /// Restores a remembered password for the server and user name pair and tries to log in. No
        /// exception handler here; a failure in decryption or in the calls below propagates to the
        /// caller, which is cboServer_SelectedIndexChanged when that handler set the index.
        /// </summary>
        private void cboUserName_SelectedIndexChanged(object sender, EventArgs e)
        {

            // There is no break, so if several stored entries match the pair, each is processed in
            // turn and the last one decides the form's state.
            foreach (VALREREL.ZenneLor.Common.Databases.Configurations.DatabaseServerCredentials sc in ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
            {
                if (string.Compare(cboServer.Text, sc.DatabaseServer, true) == 0 && string.Compare(cboUserName.Text, sc.DatabaseUserName, true) == 0)
                {

                    if (sc.RememberPassword)
                    {
                        // The stored entry gets the configuration's current encryption settings
                        // before GetDecryptedPassword is called, so it decrypts with those values.
                        sc.EncryptionKey = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionKey;
                        sc.EncryptionBytes = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionBytes;
                        sc.EncryptionIV = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionIV;
                        txtPassword.Text = sc.GetDecryptedPassword();
                        chkRememberPassword.Checked = true;
                        // The restored password must reach the configuration before
                        // CheckConnection reads it there.
                        SetSelectedServer();
                        // ClearForm(false, false) keeps the user name and the just-restored
                        // password but empties the old database list and resets DatabaseName, so
                        // the login below is checked without a database.
                        ClearForm(false, false);
                        // With mustHaveDatabase false the login is validated against "master"; no
                        // message box appears on failure because showError is false.
                        if (CheckConnection(false, false))
                        {
                            UpdateDatabaseList();
                        }
                    }
                    else
                    {
                        // An entry saved without its password leaves the password box as it is;
                        // the user must type it and open the database list.
                        chkRememberPassword.Checked = false;
                    }
                }

            }

        }

        #endregion

        #region cboDatabases_DropDown

        private void cboDatabases_DropDown(object sender, EventArgs e)
        {
            try
            {
                // The credential is added or updated and saved to file before the login is tried,
                // so a password typed here is kept even if the login then fails. The password is
                // encrypted and stored only when Remember password is checked; otherwise an empty
                // password is stored. RememberPassword also decides whether it is restored on a
                // later user name selection.
                if (!CredentialIsStored(cboServer.Text, cboUserName.Text))
                {

                    AddCredential(DatabaseType, DataProviderType, cboServer.Text, cboUserName.Text, txtPassword.Text, chkRememberPassword.Checked);

                }
                else
                {
                    UpdateCredential(DatabaseType, DataProviderType, cboServer.Text, cboUserName.Text, txtPassword.Text, chkRememberPassword.Checked);
                }

                ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).SaveToFile();
                // Runs after the credential is saved, so the login below uses the values just
                // typed.
                SetSelectedServer();
                // A failed check stays silent here since showError is false; only an empty or
                // failed database load after a passing check shows "Login failed".
                if (CheckConnection(false, false))
                {
                    // UpdateDatabaseList checks the connection again and returns false when it
                    // gets no databases, so an account that can see none also gets the message.
                    bool success = UpdateDatabaseList();
                    if (!success)
                    {
                        MessageBox.Show(this, "Login failed", "Login Failed or empty server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error occurred: " + ex.Message, "Exception occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region cboDatabases_SelectedIndexChanged

        /// <summary>
        /// Errors are shown in a box rather than thrown because this runs inside a WinForms event.
        /// </summary>
        private void cboDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetSelectedDatabase();
            }
            catch (Exception ex)
            {
                string error = "An error occurred in cboDatabases_SelectedIndexChanged: " + ex.Message;
                MessageBox.Show(this, error, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        #endregion

        #region cboServer_KeyDown

        /// <summary>
        /// KeyDown fires for every key, including Tab and arrows, so any key in the server box
        /// resets user names, password and databases.
        /// </summary>
        private void cboServer_KeyDown(object sender, KeyEventArgs e)
        {
            ClearForm();
        }


        #endregion

        #region cboUserName_KeyDown

        /// <summary>
        /// Clears the password and database list but keeps the user name entries.
        /// </summary>
        private void cboUserName_KeyDown(object sender, KeyEventArgs e)
        {
            ClearForm(false);
        }


        #endregion

        #region txtPassword_KeyDown

        /// <summary>
        /// Clears only the database list and DatabaseName, so a new password must be checked again
        /// by opening the list.
        /// </summary>
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            ClearForm(false, false);
        }


        #endregion

        #endregion

        #region GetDatabases

        /// <summary>
        /// Returns null if the schema manager cannot be built or the query throws, after showing
        /// the error. A new manager is made on each call from ConnectionString, so it uses whatever
        /// the configuration holds at that moment.
        /// </summary>
        public string[] GetDatabases()
        {
            VALREREL.ZenneLor.Common.Databases.SchemaManagers.ISchemaManager schemaManager = null;
            string[] databases = null;

            try
            {

                // PathToDatabaseDLLs is read through a cast to the DatabaseChooserConfiguration
                // class, not the interface, so the configuration object must be that class.
                schemaManager = VALREREL.ZenneLor.Common.Databases.SchemaManagers.SchemaManagerFactory.GetSchemaManager(((Databases.Configurations.Interfaces.DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ConnectionString);

                // When checked, only the databases the user owns are listed. Otherwise the same
                // manager is asked with DatabasesCurrentUserCanAccess.
                if (chkOwnDB.Checked)
                {
                    databases = schemaManager.GetDatabases(VALREREL.ZenneLor.Common.Databases.SqlServer.DatabaseNameListingOptions.DatabasesIOwnerOnly);
                }
                else
                {
                    databases = schemaManager.GetDatabases(VALREREL.ZenneLor.Common.Databases.SqlServer.DatabaseNameListingOptions.DatabasesCurrentUserCanAccess);
                }

            }
            catch (Exception e)
            {
                MessageBox.Show("An exception occurred getting databases: " + e.Message);
            }

            return databases;

        }

        #endregion

        #region GetTables

        /// <summary>
        /// Works like GetDatabases: a new schema manager from the current ConnectionString, null on
        /// failure with the error shown. ConnectionString includes the configured DatabaseName, so
        /// the tables come from the database selected at that time.
        /// </summary>
        public string[] GetTables()
        {
            VALREREL.ZenneLor.Common.Databases.SchemaManagers.ISchemaManager schemaManager = null;
            string[] tables = null;

            try
            {
                schemaManager = VALREREL.ZenneLor.Common.Databases.SchemaManagers.SchemaManagerFactory.GetSchemaManager(((Databases.Configurations.Interfaces.DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ConnectionString);
                tables = schemaManager.GetTables();
            }
            catch (Exception e)
            {
                MessageBox.Show("An exception occurred getting tables: " + e.Message);
            }

            return tables;

        }

        #endregion

        #region UpdateDatabaseList

        /// <summary>
        /// Reloads cboDatabases and returns true only if the connection check passes and at least
        /// one database name comes back.
        /// </summary>
        public bool UpdateDatabaseList()
        {

            bool ret = false;

            try
            {
                // The list is left untouched when the login fails, so an earlier list stays
                // visible.
                if (CheckConnection(false, false))
                {
                    cboDatabases.Items.Clear();

                    string[] databases = GetDatabases();

                    // A null result (error in GetDatabases) and an empty array both leave the list
                    // empty and the result false.
                    if (databases != null && databases.Length > 0)
                    {
                        cboDatabases.Items.AddRange(databases);
                        // Selecting the first entry raises cboDatabases_SelectedIndexChanged,
                        // which writes DatabaseName and raises DatabaseSelected.
                        cboDatabases.SelectedIndex = 0;
                        ret = true;
                    }
                }
            }
            catch (Exception e)
            {
                string error = "Error getting databases: " + e.Message;
                MessageBox.Show("An exception occurred: " + error);

            }

            return ret;

        }



        #endregion

        #region CheckConnection

        /// <summary>
        /// This overload requires a database name; the three-argument form lets callers check only
        /// the login.
        /// </summary>
        public bool CheckConnection(bool showError)
        {
            return CheckConnection(true, showError);
        }

        /// <summary>
        /// Validates the configuration, not the form, so SetSelectedServer must have run first.
        /// Checks go in order: database name if required, server, password, user name, then a login
        /// through DataSourceManager. The first failure sets false and, if showError, shows one
        /// message; any exception also gives false with a message box, whatever showError says.
        /// </summary>
        public bool CheckConnection(bool mustHaveDatabase, bool showError)
        {

            bool ret = true;

            try
            {
                string errorHeader = "";

                // The configuration may still hold another database type; the check then fails at
                // once without a message.
                if (((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseType == DatabaseType.Teradata)
                {
                    string databaseServer = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer;
                    string databaseName = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseName;
                    string databaseUserName = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName;
                    string databasePassword = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword;

                    // The manager is built before the field checks but only used by Validate once
                    // all of them pass.
                    VALREREL.ZenneLor.Common.Databases.DataSources.IDataSourceManager dataSourceManager = new VALREREL.ZenneLor.Common.Databases.DataSources.DataSourceManager(((Databases.Configurations.Interfaces.DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, databaseServer, databaseName, databaseUserName, databasePassword, null);

                    if (mustHaveDatabase)
                    {
                        if (string.IsNullOrEmpty(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseName))
                        {
                            ret = false;
                            if (showError)
                            {
                                MessageBox.Show(errorHeader + "Database is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                    }

                    // An empty database name has already failed, so the server, password and user
                    // name checks are skipped.
                    if (ret)
                    {
                        if (string.IsNullOrEmpty(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer))
                        {
                            ret = false;
                            if (showError)
                            {
                                MessageBox.Show(errorHeader + "Database server is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (string.IsNullOrEmpty(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword))
                        {
                            ret = false;
                            if (showError)
                            {
                                MessageBox.Show(errorHeader + "Database password is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (string.IsNullOrEmpty(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName))
                        {
                            ret = false;
                            if (showError)
                            {
                                MessageBox.Show(errorHeader + "Database username is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (mustHaveDatabase)
                        {
                            // With a database required, the login is tried against that database
                            // name.
                            if (!dataSourceManager.Validate(DatabaseType, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseName))
                            {
                                ret = false;
                                if (showError)
                                {
                                    MessageBox.Show(errorHeader + "Database login failed", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                }
                            }
                        }
                        else
                        {
                            // Without a database, the login is tried against "master", as the data
                            // source manager receives that name.
                            if (!dataSourceManager.Validate(DatabaseType, "master"))
                            {
                                ret = false;
                                if (showError)
                                {
                                    MessageBox.Show(errorHeader + "Database login failed", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached when the configuration's DatabaseType is not Teradata.
                    ret = false;
                }
            }
            catch (Exception e)
            {
                ret = false;
                MessageBox.Show("An exception occurred CheckConnection: " + e.Message);
            }

            return ret;
        }




        #endregion

        #region LoadCredentials

        /// <summary>
        /// ClearForm resets user names and databases but not the server list, so servers from an
        /// earlier load stay and only new ones are added.
        /// </summary>
        private void LoadCredentials()
        {
            try
            {
                ClearForm();
                foreach (VALREREL.ZenneLor.Common.Databases.Configurations.DatabaseServerCredentials sc in ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (cboServer.Items.Count > 0)
                    {
                        // Items.Contains compares strings case-sensitively, unlike the
                        // case-insensitive matches elsewhere, so "srv" and "SRV" appear as two
                        // entries.
                        if (!cboServer.Items.Contains(sc.DatabaseServer))
                        {
                            cboServer.Items.Add(sc.DatabaseServer);
                        }
                    }
                    else
                    {
                        cboServer.Items.Add(sc.DatabaseServer);
                    }
                }
                // When this changes the selection, cboServer_SelectedIndexChanged runs and fills
                // the user names for the first server; if the index was already 0 it does not run
                // again.
                if (cboServer.Items.Count > 0)
                {
                    cboServer.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An exception occurred binding to LoadCredentials: " + ex.Message);

            }

        }

        #endregion

        #region AddCredential

        /// <summary>
        /// Builds a credential with the configuration's encryption settings and appends it to the
        /// stored list; the caller saves the list to file afterwards.
        /// </summary>
        private void AddCredential(VALREREL.ZenneLor.Common.Core.Databases.DatabaseType databaseType, VALREREL.ZenneLor.Common.Core.Databases.DataProviderType dataProviderType, string server, string userName, string password, bool shouldStorePassword)
        {
            VALREREL.ZenneLor.Common.Databases.Configurations.DatabaseServerCredentials sc = new Databases.Configurations.DatabaseServerCredentials(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionKey, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionBytes, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionIV);
            sc.DatabaseType = databaseType;
            sc.DataProviderType = dataProviderType;
            sc.DatabaseServer = server;
            sc.DatabaseUserName = userName;
            // SetRememberedPassword receives shouldStorePassword along with the password; the call
            // in cboDatabases_DropDown passes the Remember password checkbox state.
            sc.SetRememberedPassword(password, shouldStorePassword);

            AddCredential(sc);
        }

        private void AddCredential(VALREREL.ZenneLor.Common.Databases.Configurations.DatabaseServerCredentials databaseServerCredentials)
        {
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials.Add(databaseServerCredentials);
        }

        #endregion

        #region UpdateCredential

        /// <summary>
        /// Rewrites every stored entry that matches server and user name case-insensitively; with
        /// no match nothing changes and no entry is added.
        /// </summary>
        private void UpdateCredential(VALREREL.ZenneLor.Common.Core.Databases.DatabaseType databaseType, VALREREL.ZenneLor.Common.Core.Databases.DataProviderType dataProviderType, string server, string userName, string password, bool shouldStorePassword)
        {

            if (((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials.Count > 0)
            {
                foreach (VALREREL.ZenneLor.Common.Databases.Configurations.DatabaseServerCredentials sc in ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (string.Compare(server, sc.DatabaseServer, true) == 0 && string.Compare(userName, sc.DatabaseUserName, true) == 0)
                    {
                        sc.EncryptionKey = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionKey;
                        sc.EncryptionBytes = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionBytes;
                        sc.EncryptionIV = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionIV;
                        sc.DatabaseType = databaseType;
                        sc.DataProviderType = dataProviderType;
                        // Server and user name are written back in the form's spelling, so a match
                        // on "SRV" stores "SRV" even if it was saved as "srv".
                        sc.DatabaseServer = server;
                        sc.DatabaseUserName = userName;
                        sc.SetRememberedPassword(password, shouldStorePassword);

                    }
                }
            }
        }

        #endregion

        #region GetStoredCredential

        /// <summary>
        /// Returns the last entry matching server and user name case-insensitively, or null. The
        /// entry is changed in place: it gets the configuration's current encryption settings as a
        /// side effect.
        /// </summary>
        private Databases.Configurations.DatabaseServerCredentials GetStoredCredential(string server, string userName)
        {
            Databases.Configurations.DatabaseServerCredentials ret = null;

            if (((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials.Count > 0)
            {
                foreach (VALREREL.ZenneLor.Common.Databases.Configurations.DatabaseServerCredentials sc in ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (string.Compare(server, sc.DatabaseServer, true) == 0 && string.Compare(userName, sc.DatabaseUserName, true) == 0)
                    {
                        ret = sc;
                        ret.EncryptionKey = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionKey;
                        ret.EncryptionBytes = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionBytes;
                        ret.EncryptionIV = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionIV;
                    }
                }
            }
            return ret;
        }

        #endregion

        #region CredentialIsStored

        /// <summary>
        /// True when GetStoredCredential finds a match, so calling this also refreshes that entry's
        /// encryption settings.
        /// </summary>
        private bool CredentialIsStored(string server, string userName)
        {

            bool ret = false;

            if (GetStoredCredential(server, userName) != null)
            {
                ret = true;
            }

            return ret;
        }

        #endregion

        #region DataMembers

        /// <summary>
        /// Typed as object and cast at each use; see the constructor for the types it must
        /// implement.
        /// </summary>
        public object DatabaseChooserConfiguration { get; set; }

        private System.Diagnostics.TraceSource myTraceSource;
        public System.Diagnostics.TraceSource MyTraceSource
        {
            get { return myTraceSource; }
            set { myTraceSource = value; }
        }

        private string name;
        public string MyName
        {
            get { return name; }
            set { name = value; }
        }

        private bool isBinding;
        public bool IsBinding
        {
            get { return isBinding; }
            set { isBinding = value; }
        }

        #endregion

        #region Computed

        /// <summary>
        /// Built fresh on each read from the configuration's current server, database, user name
        /// and password, with the fixed Teradata database type, and formatted for the fixed
        /// Teradata provider.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers.IConnectionStringManager cs = new Databases.ConnectionStringManagers.ConnectionStringManager(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DatabaseType, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseName, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword, null);
                return cs.GetConnectionString(DataProviderType);
            }
        }

        public VALREREL.ZenneLor.Common.Core.Databases.DataProviderType DataProviderType
        {
            // Fixed to Teradata. SetSelectedServer writes it into the configuration, and it selects
            // the provider for connection strings and schema managers.
            get { return VALREREL.ZenneLor.Common.Core.Databases.DataProviderType.Teradata; }
        }

        /// <summary>
        /// Fixed to Teradata; SetSelectedServer writes it into the configuration, and
        /// CheckConnection requires the configuration to hold this value.
        /// </summary>
        public VALREREL.ZenneLor.Common.Core.Databases.DatabaseType DatabaseType
        {
            get { return VALREREL.ZenneLor.Common.Core.Databases.DatabaseType.Teradata; }
        }

        #endregion


    }
}
