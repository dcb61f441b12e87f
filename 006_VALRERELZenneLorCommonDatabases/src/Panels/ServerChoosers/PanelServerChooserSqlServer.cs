/*
 * Edits SQL Server login settings held in a shared server-chooser configuration and remembers
 * credentials per server and user name. BindToConfiguration fills the server list from the stored
 * credentials and selects the first, which cascades: the server handler lists that server's user
 * names and selects the first, and the user handler decrypts a remembered password into the
 * password box. Ticking or unticking Remember password copies the screen values into the
 * configuration, adds or updates the matching stored credential, saves the configuration to file
 * and tests the login. ConnectionString and CheckConnection read the configuration, not the
 * controls.
 */
namespace VALREREL.ZenneLor.Common.Databases.Panels.ServerChoosers
{
    using System;
    using System.Windows.Forms;

    using VALREREL.ZenneLor.Common.Utils.Databases;
    using VALREREL.ZenneLor.Common.Utils.Strings;
    using VALREREL.ZenneLor.Common.Utils.Files;
    using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
    using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
    using VALREREL.ZenneLor.Common.Core.Databases;
    using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
    using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
    using VALREREL.ZenneLor.Common.Databases.DataSources;
    using VALREREL.ZenneLor.Common.Databases.Configurations;
    using System.Xml.Serialization;
    using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;

    using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
    using System.Diagnostics;
    using VALREREL.ZenneLor.Common.Core.Configurations;

    public partial class PanelServerChooserSqlServer : Form, IServerChooserPanel
    {

        /// <summary>
        /// Typed as object but cast to IServerChooserConfiguration at every use, so any other value
        /// throws InvalidCastException.
        /// </summary>
        public object ServerChooserConfiguration { get; set; }
        public TraceSource MyTraceSource { get; set; }
        public string MyName { get; set; }
        public bool IsBinding { get; set; }

        public string ConnectionString
        {
            get 
            {
                // Built from the configuration's current server, user name and password, with an
                // empty string and null as the other two arguments. It therefore reflects the
                // screen only after SetSelectedServer has run.
                IConnectionStringManager connectionStringManager = new ConnectionStringManager(((IServerChooserConfiguration)ServerChooserConfiguration).PathToDatabaseDLLs, DatabaseType, ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseServer, "",
                    ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseUserName, ((IServerChooserConfiguration)ServerChooserConfiguration).DatabasePassword, null);
                return connectionStringManager.GetConnectionString(DataProviderType);
            }
        }
        public DataProviderType DataProviderType
        {
            get { return DataProviderType.SqlServer; }
        }

        public DatabaseType DatabaseType
        {
            get { return DatabaseType.SqlServer; }
        }

        public PanelServerChooserSqlServer(IServerChooserConfiguration serverChooserConfiguration)
        {

            InitializeComponent();
            this.TopMost = false;
            // Not top-level, so the form can be added to another control as a child.
            this.TopLevel = false;

            this.ServerChooserConfiguration = serverChooserConfiguration;
            MyName = "SqlServer";

        }

        public void BindToConfiguration()
        {
            try
            {
                // Errors are shown in a message box rather than thrown to the caller.
                LoadCredentials();
            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred binding to configuration: " + exc.Message);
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
        /// User names (list items and typed text) are cleared only when clearUserNames is true. The
        /// password box is cleared if either flag is true, so ClearForm(false) clears just the
        /// password.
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
                    this.txtPassword.Clear();
                }
            }
            catch (Exception exc)
            {
                string msg = "An error occurred in ClearForm: " + exc.Message;
                MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies the typed server, user name and password into the configuration and fixes its
        /// provider and database type to SQL Server. CheckConnection and ConnectionString see the
        /// screen values only after this runs.
        /// </summary>
        private void SetSelectedServer()
        {
            ((IServerChooserConfiguration)ServerChooserConfiguration).DatabasePassword = this.txtPassword.Text;
            ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseServer = this.cboServer.Text;
            ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseUserName = this.cboUserName.Text;
            ((IServerChooserConfiguration)ServerChooserConfiguration).DataProviderType = DataProviderType;
            ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseType = DatabaseType;
        }

        private void cboServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Clears the user name list and the password, so that only the newly chosen
                // server's users remain.
                ClearForm(true);
                foreach (DatabaseServerCredentials databaseServerCredentials in ((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    // Server names match ignoring case: stored entries for "srvA" and "SRVA" both
                    // list their users under "srvA".
                    if (String.Compare(cboServer.Text, databaseServerCredentials.DatabaseServer, true) == 0)
                    {
                        cboUserName.Items.Add(databaseServerCredentials.DatabaseUserName);
                    }
                }

                if (cboUserName.Items.Count > 0)
                {
                    // Selecting the first user raises cboUserName_SelectedIndexChanged, which
                    // fills in a remembered password.
                    cboUserName.SelectedIndex = 0;
                }
            }
            catch(Exception exc)
            {
                MessageBox.Show("An exception occurred in cboServer_SelectedIndexChanged: " + exc.Message);
            }
        }

        private void cboUserName_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (DatabaseServerCredentials databaseServerCredentials in ((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials)
            {
                // Both server and user name must match, ignoring case. If several entries match,
                // each is applied in turn and the last one's state is left on screen.
                if (String.Compare(cboServer.Text, databaseServerCredentials.DatabaseServer, true) == 0 && String.Compare(cboUserName.Text, databaseServerCredentials.DatabaseUserName, true) == 0)
                {
                    if (databaseServerCredentials.RememberPassword)
                    {
                        // The credential needs the configuration's key material before it can
                        // decrypt its stored password.
                        databaseServerCredentials.EncryptionKey = ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionKey;
                        databaseServerCredentials.EncryptionBytes = ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionBytes;
                        databaseServerCredentials.EncryptionIV = ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionIV;

                        this.txtPassword.Text = databaseServerCredentials.GetDecryptedPassword();
                        // Changing Checked raises chkRememberPassword_CheckedChanged, which
                        // rewrites the stored credential, saves the configuration and tests the
                        // login. Assigning the value it already has raises nothing.
                        this.chkRememberPassword.Checked = true;
                        SetSelectedServer();
                        ClearForm(false, false);
                    }
                    else
                    {
                        // If the box was ticked, unticking it here also raises the checkbox
                        // handler, which updates the stored credential with the box unticked.
                        this.chkRememberPassword.Checked = false;
                    }
                }
            }

        }
        private void cboServer_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key in the server box clears the user names and the password, since they belong
            // to the previous server.
            ClearForm();
        }

        private void cboUserName_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key in the user name box clears only the password.
            ClearForm(false);
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            ClearForm(false, false);
        }

        /// <summary>
        /// Returns false without testing when the configuration's type is not SQL Server. Otherwise
        /// the checks run in order: server, password, user name, then dataSourceManager.Validate
        /// against the "master" database. Only the first failure is reported, and only when
        /// showError is true. Exceptions, including any from building the data source manager, also
        /// yield false.
        /// </summary>
        public bool CheckConnection(bool showError)
        {
            bool ret = true;
            try
            {
                string preMessage = "";

                if (((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseType == DatabaseType.SqlServer)
                {
                    string server = ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseServer;
                    string userName = ((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseUserName;
                    string password = ((IServerChooserConfiguration)ServerChooserConfiguration).DatabasePassword;

                    // Built before the empty-field checks. Its values come from the configuration,
                    // so SetSelectedServer must run first for the test to use what is on screen.
                    IDataSourceManager dataSourceManager = new DataSourceManager(((IServerChooserConfiguration)ServerChooserConfiguration).PathToDatabaseDLLs, DataProviderType, server, "", userName, password, null);
                    if (ret)
                    {
                        if (String.IsNullOrEmpty(((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseServer))
                        {
                            ret = false;
                            if (showError)
                            {
                                MessageBox.Show(preMessage + "Database server is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (String.IsNullOrEmpty(((IServerChooserConfiguration)ServerChooserConfiguration).DatabasePassword))
                        {
                            ret = false;
                            if (showError)
                            {
                                MessageBox.Show(preMessage + "Database password is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (String.IsNullOrEmpty(((IServerChooserConfiguration)ServerChooserConfiguration).DatabaseUserName))
                        {
                            ret = false;
                            if (showError)
                            {
                                MessageBox.Show(preMessage + "Database username is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (!dataSourceManager.Validate(DatabaseType, "master"))
                        {
                            ret = false;
                            if (showError)
                            {
                                MessageBox.Show(preMessage + "Database login failed", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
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
                ret = false;
                if (showError)
                {
                    MessageBox.Show("An exception occurred CheckConnection: " + exc.Message);
                }
            }

            return ret;

        }

        private void LoadCredentials()
        {
            try
            {
                // Clears the user names and the password. The server list itself is not cleared,
                // so repeated binding keeps earlier entries.
                ClearForm();
                foreach (DatabaseServerCredentials databaseServerCredentials in ((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (cboServer.Items.Count > 0)
                    {
                        // Contains compares strings exactly, so each server name is added once,
                        // but names differing only in case are listed separately.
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
                    // Selecting the first server raises cboServer_SelectedIndexChanged and starts
                    // the cascade to user names and password. If that server is already selected,
                    // no event is raised.
                    cboServer.SelectedIndex = 0;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("An exception occurred binding to LoadCredentials: " + exc.Message);
            }

        }


        /// <summary>
        /// The key material goes to the constructor because SetEncryptedPassword needs it.
        /// </summary>
        private void AddCredential(DatabaseType databaseType, DataProviderType dataProviderType, string server, string userName, string password, bool shouldStorePassword)
        {
            DatabaseServerCredentials databaseServerCredentials = new DatabaseServerCredentials(
                ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionKey,
                ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionBytes,
                ((IServerChooserConfiguration)ServerChooserConfiguration).EncryptionIV);
            databaseServerCredentials.DatabaseType = databaseType;
            databaseServerCredentials.DataProviderType = dataProviderType;
            databaseServerCredentials.DatabaseServer = server;
            databaseServerCredentials.DatabaseUserName = userName;
            // The checkbox state is passed along with the password; how the password is kept is
            // decided by DatabaseServerCredentials.
            databaseServerCredentials.SetRememberedPassword(password, shouldStorePassword);

            AddCredential(databaseServerCredentials);
        }
        /// <summary>
        /// Only appends to the configuration's list. Nothing is persisted until SaveToFile is
        /// called, as chkRememberPassword_CheckedChanged does next.
        /// </summary>
        private void AddCredential(DatabaseServerCredentials databaseServerCredentials)
        {
            ((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials.Add(databaseServerCredentials);
        }

        /// <summary>
        /// Rewrites every stored entry whose server and user name match ignoring case, refreshing
        /// its key material first. The typed casing replaces the stored one, and with no match
        /// nothing changes.
        /// </summary>
        private void UpdateCredential(DatabaseType databaseType, DataProviderType dataProviderType, string server, string userName, string password, bool shouldStorePassword)
        {
            if (((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials.Count > 0)
            {
                foreach (DatabaseServerCredentials databaseServerCredentials in ((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (String.Compare(server, databaseServerCredentials.DatabaseServer, true) == 0 && String.Compare(userName, databaseServerCredentials.DatabaseUserName, true) == 0)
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
        /// Returns the last entry matching server and user name ignoring case, or null if none
        /// matches. As a side effect the match receives the configuration's key material, even when
        /// CredentialIsStored only asks whether it exists.
        /// </summary>
        private DatabaseServerCredentials GetStoredCredential(string server, string userName)
        {
            DatabaseServerCredentials ret = null;
            if (((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials.Count > 0)
            {
                foreach (DatabaseServerCredentials databaseServerCredentials in ((IServerChooserConfiguration)ServerChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (String.Compare(server, databaseServerCredentials.DatabaseServer, true) == 0 && String.Compare(userName, databaseServerCredentials.DatabaseUserName, true) == 0)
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

        private bool CredentialIsStored(string server, string userName)
        {
            return (GetStoredCredential(server, userName) != null);
        }

        /// <summary>
        /// Runs both for user clicks and for programmatic changes made by
        /// cboUserName_SelectedIndexChanged.
        /// </summary>
        private void chkRememberPassword_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetSelectedServer();
                // Example: a first tick for server "srvA", user "sa" adds a new entry; a later
                // tick or untick for "SRVA", "SA" finds that entry ignoring case and updates it.
                if (!CredentialIsStored(this.cboServer.Text, this.cboUserName.Text))
                {
                    AddCredential(DatabaseType, DataProviderType, this.cboServer.Text, this.cboUserName.Text, this.txtPassword.Text, this.chkRememberPassword.Checked);
                }
                else
                {
                    UpdateCredential(DatabaseType, DataProviderType, this.cboServer.Text, this.cboUserName.Text, this.txtPassword.Text, this.chkRememberPassword.Checked);
                }

                ((IServerChooserConfiguration)ServerChooserConfiguration).SaveToFile();

                // CheckConnection reads the configuration, so the screen values are copied in
                // again right before the test.
                SetSelectedServer();

                // Errors are suppressed inside CheckConnection, and one generic login message is
                // shown here instead, which also covers missing fields.
                if (!CheckConnection(false))
                {
                    MessageBox.Show(this, "Login failed", "Login Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, "Error occurred: " + exc.Message, "Exception occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

}
