/*
 * Lets the user pick a Teradata server, user name and password, copies the choice into a shared
 * IServerChooserConfiguration, and keeps a list of stored per-server credentials in that
 * configuration. BindToConfiguration calls LoadCredentials, which fills the server list; selecting
 * the first server fills the user names stored for it; selecting a user restores a remembered
 * password and copies the selection into the configuration. Toggling the remember-password box
 * adds or updates the stored credential, saves the configuration to file and tests the login
 * through CheckConnection. Key presses in a field clear the fields that depend on it. The
 * configuration is held as object and cast to IServerChooserConfiguration wherever it is used.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Configurations;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;

namespace VALREREL.ZenneLor.Common.Databases.Panels.ServerChoosers
{
    public partial class PanelServerChooserTeradata : Form, IServerChooserPanel, IConfigurationPanel
    {
        /// <summary>
        /// Typed as object, but every member casts it to IServerChooserConfiguration, so assigning
        /// any other type makes those members throw InvalidCastException.
        /// </summary>
        public  object ServerChooserConfiguration { get; set; }
        public TraceSource MyTraceSource { get; set; }
        public string MyName { get; set; }
        public bool IsBinding { get; set; }
        #region Properties

        /// <summary>
        /// Built from the server, user name and password stored in the configuration, not from the
        /// controls, so it reflects the last SetSelectedServer call. The database name is passed as
        /// an empty string.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                IConnectionStringManager csm = new ConnectionStringManager(((IServerChooserConfiguration)ServerChooserConfiguration).PathToDatabaseDLLs, DatabaseType, ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseServer, "", ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseUserName, ((IServerChooserConfiguration)ServerChooserConfiguration).DatabasePassword);
                return csm.GetConnectionString(DataProviderType);
            }
        }

        public DataProviderType DataProviderType
        {
            get { return DataProviderType.Teradata; }
        }

        public DatabaseType DatabaseType
        {
            get { return DatabaseType.Teradata; }
        }

        #endregion

        /// <summary>
        /// TopLevel is set to false so the form can be placed inside another container's Controls
        /// collection, as WinForms rejects adding a top-level form there.
        /// </summary>
        public PanelServerChooserTeradata(IServerChooserConfiguration serverChooserConfiguration)
            : base()
        {
            InitializeComponent();

            TopMost = false;
            TopLevel = false;

            this.ServerChooserConfiguration = serverChooserConfiguration;

            MyName = "Teradata";
        }

        #region BindToConfiguration

        /// <summary>
        /// Only stored credentials are loaded. Any exception is shown in a message box and not
        /// rethrown, so callers cannot tell that binding failed.
        /// </summary>
        public void BindToConfiguration()
        {
            try
            {
                // just load the server credentials, not the DSN list
                this.LoadCredentials();
            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred binding to configuration: " + exc.Message);
            }
        }

        #endregion

        public void ClearForm()
        {
            ClearForm(true, true);
        }

        public void ClearForm(bool clearUserNames)
        {
            ClearForm(clearUserNames, true);
        }

        /// <summary>
        /// Clearing user names always clears the password too, because a password without its user
        /// is meaningless. For example, ClearForm(true, false) still empties txtPassword. With both
        /// flags false nothing changes. The server list is never touched here.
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

                if (clearPasswords || clearUserNames)
                {
                    txtPassword.Clear();
                }
            }
            catch (Exception exc)
            {
                string msg = "An error occurred in ClearForm: " + exc.Message;

                MessageBox.Show(this, msg, "Exception Occurred",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }
        }

        /// <summary>
        /// This is the only place control values reach the configuration. CheckConnection and
        /// ConnectionString read the configuration, so this must run before either one if they are
        /// to see what the user has typed.
        /// </summary>
        private void SetSelectedServer()
        {
            ((IServerChooserConfiguration)ServerChooserConfiguration).DatabasePassword = txtPassword.Text;
            ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseServer = cboServer.Text;
            ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseUserName = cboUserName.Text;
            ((IServerChooserConfiguration)ServerChooserConfiguration).DataProviderType = DataProviderType;
            ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseType = DatabaseType;
        }

        /// <summary>
        /// Both the user names and the password are wiped before the list is refilled, so a
        /// password for the previous server cannot linger.
        /// </summary>
        private void cboServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // If the server is changed, 
                // the userid and password controls should be cleared
                // and the user names stored for this server are loaded.

                ClearForm();

                foreach (DatabaseServerCredentials databaseServerCredentials in ((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    // The server match ignores case. For example, a typed "TD1" picks up entries
                    // stored under "td1".
                    if (string.Compare(cboServer.Text, databaseServerCredentials.DatabaseServer, true) == 0)
                    {
                        cboUserName.Items.Add(databaseServerCredentials.DatabaseUserName);
                    }
                }

                if (cboUserName.Items.Count > 0)
                {
                    // Moving the index from -1 to 0 raises cboUserName_SelectedIndexChanged, which
                    // may restore the remembered password for that user.
                    cboUserName.SelectedIndex = 0;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred in cboServer_SelectedIndexChanged: " + exc.Message);
            }
        }

        /// <summary>
        /// Looks for an entry whose server and user name both match the controls, ignoring case. If
        /// several entries match, each one is processed in turn and the last one decides the final
        /// state.
        /// </summary>
        private void cboUserName_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (DatabaseServerCredentials databaseServerCredentials in ((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials)
            {
                if (string.Compare(cboServer.Text, databaseServerCredentials.DatabaseServer, true) == 0
                    && string.Compare(cboUserName.Text, databaseServerCredentials.DatabaseUserName, true) == 0
                    )
                {
                    if (databaseServerCredentials.RememberPassword)
                    {
                        // The configuration's key, key bytes and IV are copied into the credential
                        // before GetDecryptedPassword is called on it.
                        databaseServerCredentials.EncryptionKey = ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionKey;
                        databaseServerCredentials.EncryptionBytes = ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionBytes;
                        databaseServerCredentials.EncryptionIV = ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionIV;


                        txtPassword.Text = databaseServerCredentials.GetDecryptedPassword();
                        // Checking the box raises chkRememberPassword_CheckedChanged only if the
                        // state actually changes. In that case the credential is saved again and
                        // the login is tested as a side effect of selecting a user.
                        chkRememberPassword.Checked = true;
                        SetSelectedServer();

                        ClearForm(false, false);
                    }
                    else
                    {
                        // If the box was checked, this raises CheckedChanged, which rewrites the
                        // credential with the remember flag set to false.
                        chkRememberPassword.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// KeyDown fires for every key, including arrows and Tab. So any key in the server box
        /// empties the user list and the password.
        /// </summary>
        private void cboServer_KeyDown(object sender, KeyEventArgs e)
        {
            ClearForm();
        }

        private void cboUserName_KeyDown(object sender, KeyEventArgs e)
        {
            // A key in the user name box clears only the password and keeps the user list.
            ClearForm(false, true);
        }

        /// <summary>
        /// Both flags are false, so typing in the password box leaves all controls as they are.
        /// </summary>
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            ClearForm(false, false);
        }

        #region CheckConnection

        /// <summary>
        /// Checks the values already copied into the configuration, not the controls. It returns
        /// false without a message when the configured DatabaseType is not Teradata.
        /// </summary>
        public bool CheckConnection(bool showError)
        {
            bool ret = true;
            try
            {
                string msg = "";
                if (((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseType == DatabaseType.Teradata)
                {
                    string databaseServer = ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseServer;
                    string databaseUserName = ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseUserName;
                    string databasePassword = ((IServerChooserConfiguration)ServerChooserConfiguration).DatabasePassword;

                    IDataSourceManager dataSourceManager;

                    dataSourceManager = new DataSourceManager(((IServerChooserConfiguration)ServerChooserConfiguration).PathToDatabaseDLLs, DataProviderType, databaseServer, "", databaseUserName, databasePassword);


                    if (ret)
                    {
                        // The fields are checked in this order: server, then password, then user
                        // name. Only the first missing field is reported, and Validate is reached
                        // only when all three are non-empty.
                        if (string.IsNullOrEmpty(((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseServer))
                        {
                            ret = false;
                            msg = msg + "Database server is missing";
                            if (showError)
                            {
                                MessageBox.Show(msg, "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (string.IsNullOrEmpty(((IServerChooserConfiguration)ServerChooserConfiguration).DatabasePassword))
                        {
                            ret = false;
                            msg = msg + "Database password is missing";
                            if (showError)
                            {
                                MessageBox.Show(msg, "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (string.IsNullOrEmpty(((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseUserName))
                        {
                            ret = false;
                            msg = msg + "Database username is missing";
                            if (showError)
                            {
                                MessageBox.Show(msg, "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (dataSourceManager.Validate(DatabaseType.Teradata, "master"))
                        {
                        }
                        else
                        {
                            ret = false;
                            msg = msg + "Database login failed";
                            if (showError)
                            {
                                MessageBox.Show(msg, "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                    }
                }
                else
                {
                    ret = false;
                }
            }
            catch (Exception exc)
            {
                // Any exception, including one from the DataSourceManager constructor or from
                // Validate, makes the result false. A message appears only when showError is set.
                ret = false;
                if (showError)
                {
                    MessageBox.Show("An exception occurred CheckConnection: " + exc.Message);
                }
            }

            return ret;
        }

        #endregion

        #region Credentials

        /// <summary>
        /// Builds the server list from the stored credentials, then selects the first server.
        /// Selecting it triggers the cascade that fills the user names and password.
        /// </summary>
        private void LoadCredentials()
        {
            try
            {
                ClearForm();

                foreach (DatabaseServerCredentials databaseServerCredentials in ((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    // Both branches add the server when it is not already listed. On an empty list
                    // Contains would be false anyway, so the split does not change the outcome.
                    // Contains compares strings with ordinal equality, so "TD1" and "td1" both
                    // appear even though later lookups ignore case.
                    if (cboServer.Items.Count > 0)
                    {
                        if (!(cboServer.Items.Contains(databaseServerCredentials.DatabaseServer)))
                        {
                            cboServer.Items.Add(databaseServerCredentials.DatabaseServer);
                        }
                    }
                    else
                    {
                        cboServer.Items.Add(databaseServerCredentials.DatabaseServer);
                    }
                }

                // The server items are never cleared, so a later call to LoadCredentials adds only
                // servers that are not listed yet.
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
        /// RememberPassword also decides whether the password is filled back in when the user
        /// is selected.
        /// </summary>
        private void AddCredential(DatabaseType databaseType, DataProviderType dataProviderType, string server, string userName, string password, bool shouldStorePassword)
        {
            // The new credential gets its encryption settings from the configuration.
            // SetRememberedPassword receives both the password and the flag, so whether the
            // password is kept is decided inside DatabaseServerCredentials.
            DatabaseServerCredentials databaseServerCredentials = new DatabaseServerCredentials(((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionKey, ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionBytes, ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionIV);
            databaseServerCredentials.DatabaseType = databaseType;
            databaseServerCredentials.DataProviderType = dataProviderType;
            databaseServerCredentials.DatabaseServer = server;
            databaseServerCredentials.DatabaseUserName = userName;
            databaseServerCredentials.SetRememberedPassword(password, shouldStorePassword);

            AddCredential(databaseServerCredentials);
        }

        /// <summary>
        /// Appends without checking for duplicates. chkRememberPassword_CheckedChanged calls
        /// CredentialIsStored first so that an existing entry is updated instead.
        /// </summary>
        private void AddCredential(DatabaseServerCredentials databaseServerCredentials)
        {
            ((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials.Add(databaseServerCredentials);
        }

        /// <summary>
        /// Updates every entry that matches on server and user name, ignoring case. The stored
        /// server and user name are overwritten with the casing that was passed in. If nothing
        /// matches, nothing changes and nothing is added.
        /// </summary>
        private void UpdateCredential(DatabaseType databaseType, DataProviderType dataProviderType, string server, string userName, string password, bool shouldStorePassword)
        {
            if (((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials.Count > 0)
            {
                foreach (DatabaseServerCredentials databaseServerCredentials in ((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (string.Compare(server, databaseServerCredentials.DatabaseServer, true) == 0
                        && string.Compare(userName, databaseServerCredentials.DatabaseUserName, true) == 0
                        )
                    {
                        databaseServerCredentials.EncryptionKey = ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionKey;
                        databaseServerCredentials.EncryptionBytes = ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionBytes;
                        databaseServerCredentials.EncryptionIV = ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionIV;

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
        /// Returns the last matching entry, or null when none matches. As a side effect, it writes
        /// the configuration's key, key bytes and IV into the entry it returns.
        /// </summary>
        private DatabaseServerCredentials GetStoredCredential(string server, string userName)
        {
            // finds the stored credential for the server and user name
            DatabaseServerCredentials ret = null;

            if (((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials.Count > 0)
            {
                foreach (DatabaseServerCredentials databaseServerCredentials in ((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (string.Compare(server, databaseServerCredentials.DatabaseServer, true) == 0
                        && string.Compare(userName, databaseServerCredentials.DatabaseUserName, true) == 0
                        )
                    {
                        ret = databaseServerCredentials;
                        ret.EncryptionKey = ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionKey;
                        ret.EncryptionBytes = ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionBytes;
                        ret.EncryptionIV = ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionIV;


                    }
                }
            }

            return ret;
        }

        #endregion

        /// <summary>
        /// True when GetStoredCredential finds a match, which also refreshes that entry's
        /// encryption settings.
        /// </summary>
        private bool CredentialIsStored(string server, string userName)
        {
            return !(GetStoredCredential(server, userName) == null);
        }

        /// <summary>
        /// Runs both for user clicks and for Checked changes set in code by
        /// cboUserName_SelectedIndexChanged.
        /// </summary>
        private void chkRememberPassword_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Copies the controls into the configuration before the stored credentials are
                // changed and saved.
                SetSelectedServer();
                // Chooses between add and update so that each server and user pair is stored only
                // once through this path.
                if (!(CredentialIsStored(cboServer.Text, cboUserName.Text)))
                {
                    AddCredential(this.DatabaseType, this.DataProviderType, cboServer.Text, cboUserName.Text, txtPassword.Text, chkRememberPassword.Checked);
                }
                else
                {
                    UpdateCredential(this.DatabaseType, this.DataProviderType, cboServer.Text, cboUserName.Text, txtPassword.Text, chkRememberPassword.Checked);
                }

                ((IServerChooserConfiguration)ServerChooserConfiguration).SaveToFile();

                // Copies the control values into the configuration again just before the
                // connection test reads them.
                SetSelectedServer();

                // Detailed messages are suppressed with false, and one generic login-failed
                // message is shown instead, whichever check failed.
                if (!CheckConnection(false))
                {
                    MessageBox.Show(this, "Login failed", "Login Failed",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception exc)
            {
                MessageBox.Show(this, "Error occurred: " + exc.Message, "Exception occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
