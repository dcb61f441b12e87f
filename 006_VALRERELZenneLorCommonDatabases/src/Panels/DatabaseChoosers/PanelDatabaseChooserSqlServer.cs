/*
 * Lets a user pick a SQL Server, a login and a database, and writes those choices into a shared
 * configuration object. The form is borderless and is not top-level, so it can be hosted inside
 * another window. Stored credentials from the configuration fill the server list. Picking a server
 * lists its user names, and picking a user whose password is remembered decrypts that password,
 * checks the login and fills the database list. Opening the database drop-down stores the typed
 * credential, saves the configuration to file and refreshes the list; selecting a database records
 * its name and raises DatabaseSelected. Connection checks, schema lookups and the connection
 * string read the configuration rather than the controls, so SetSelectedServer has to run before
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Configurations;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;

namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseChoosers
{
    public partial class PanelDatabaseChooserSqlServer : Form, IDatabaseChooserPanel, IConfigurationPanel
    {
        System.ComponentModel.IContainer components = null;

        private Label label1;
        private Label label13;
        private Label label14;
        private TextBox txtPassword;
        private Label label15;
        private ComboBox cboDatabases;
        private CheckBox chkRememberPassword;
        private ComboBox cboServer;
        private ComboBox cboUserName;
        private CheckBox chkOwnDB;

        /// <summary>
        /// Backing delegate for DatabaseSelected. It is null while no handler is attached, which is
        /// why SetSelectedDatabase tests it before invoking.
        /// </summary>
        private DatabaseSelectedHandler DatabaseSelectedEvent;

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cboDatabases = new System.Windows.Forms.ComboBox();
            this.chkRememberPassword = new System.Windows.Forms.CheckBox();
            this.cboServer = new System.Windows.Forms.ComboBox();
            this.cboUserName = new System.Windows.Forms.ComboBox();
            this.chkOwnDB = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 7);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 17);
            this.label1.TabIndex = 23;
            this.label1.Text = "Server:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(7, 113);
            this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(73, 17);
            this.label13.TabIndex = 25;
            this.label13.Text = "Database:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(4, 33);
            this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(77, 17);
            this.label14.TabIndex = 29;
            this.label14.Text = "Username:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(328, 30);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(173, 22);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(245, 33);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(73, 17);
            this.label15.TabIndex = 27;
            this.label15.Text = "Password:";
            // 
            // cboDatabases
            // 
            this.cboDatabases.FormattingEnabled = true;
            this.cboDatabases.Location = new System.Drawing.Point(89, 109);
            this.cboDatabases.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cboDatabases.Name = "cboDatabases";
            this.cboDatabases.Size = new System.Drawing.Size(412, 24);
            this.cboDatabases.TabIndex = 39;
            this.cboDatabases.SelectedIndexChanged += new System.EventHandler(this.cboDatabases_SelectedIndexChanged);
            this.cboDatabases.DropDown += new System.EventHandler(this.cboDatabases_DropDown);
            // 
            // chkRememberPassword
            // 
            this.chkRememberPassword.AutoSize = true;
            this.chkRememberPassword.Location = new System.Drawing.Point(89, 58);
            this.chkRememberPassword.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkRememberPassword.Name = "chkRememberPassword";
            this.chkRememberPassword.Size = new System.Drawing.Size(163, 21);
            this.chkRememberPassword.TabIndex = 40;
            this.chkRememberPassword.Text = "Remember password";
            this.chkRememberPassword.UseVisualStyleBackColor = true;
            // 
            // cboServer
            // 
            this.cboServer.FormattingEnabled = true;
            this.cboServer.Location = new System.Drawing.Point(89, 4);
            this.cboServer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cboServer.Name = "cboServer";
            this.cboServer.Size = new System.Drawing.Size(412, 24);
            this.cboServer.TabIndex = 41;
            this.cboServer.SelectedIndexChanged += new System.EventHandler(this.cboServer_SelectedIndexChanged);
            this.cboServer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboServer_KeyDown);
            // 
            // cboUserName
            // 
            this.cboUserName.FormattingEnabled = true;
            this.cboUserName.Location = new System.Drawing.Point(89, 30);
            this.cboUserName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cboUserName.Name = "cboUserName";
            this.cboUserName.Size = new System.Drawing.Size(147, 24);
            this.cboUserName.TabIndex = 42;
            this.cboUserName.SelectedIndexChanged += new System.EventHandler(this.cboUserName_SelectedIndexChanged);
            this.cboUserName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboUserName_KeyDown);
            // 
            // chkOwnDB
            // 
            this.chkOwnDB.AutoSize = true;
            this.chkOwnDB.Location = new System.Drawing.Point(89, 82);
            this.chkOwnDB.Margin = new System.Windows.Forms.Padding(4);
            this.chkOwnDB.Name = "chkOwnDB";
            this.chkOwnDB.Size = new System.Drawing.Size(193, 21);
            this.chkOwnDB.TabIndex = 40;
            this.chkOwnDB.Text = "Only databases that I own";
            this.chkOwnDB.UseVisualStyleBackColor = true;
            // 
            // PanelDatabaseChooserSqlServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 140);
            this.Controls.Add(this.cboUserName);
            this.Controls.Add(this.cboServer);
            this.Controls.Add(this.chkOwnDB);
            this.Controls.Add(this.chkRememberPassword);
            this.Controls.Add(this.cboDatabases);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.txtPassword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "PanelDatabaseChooserSqlServer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PanelSQLServer";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Holds the configuration passed to the constructor. Because it is typed as object, each
        /// use casts it to IDatabaseChooserConfiguration, DatabaseChooserConfiguration or
        /// IDatabaseTableChooserConfiguration, and a cast throws if the object is not of that type.
        /// </summary>
        public object DatabaseChooserConfiguration { get; set; }
        public TraceSource MyTraceSource { get; set; }
        public string MyName { get; set; }
        public bool IsBinding { get; set; }
        public string ConnectionString
        {
            get
            {
                // Built fresh on every read from the server, database, user name and password held
                // in the configuration. The string therefore reflects what SetSelectedServer and
                // SetSelectedDatabase last copied there, not what the controls show right now.
                IConnectionStringManager connectionManager = new ConnectionStringManager(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DatabaseType, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseName, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword);
                return connectionManager.GetConnectionString(DataProviderType);
            }
        }
        /// <summary>
        /// The provider and database type are both fixed to SqlServer. SetSelectedServer copies
        /// them into the configuration, and CheckConnection only goes on when the configuration's
        /// DatabaseType is SqlServer.
        /// </summary>
        public DataProviderType DataProviderType
        {
            get
            {
                return DataProviderType.SqlServer;
            }
        }
        public DatabaseType DatabaseType
        {
            get
            {
                return DatabaseType.SqlServer;
            }
        }

        /// <summary>
        /// Explicit add and remove combine delegates on DatabaseSelectedEvent. Removing the last
        /// handler returns the field to null.
        /// </summary>
        public event DatabaseSelectedHandler DatabaseSelected
        {
            add
            {
                DatabaseSelectedEvent = (DatabaseSelectedHandler)Delegate.Combine(DatabaseSelectedEvent, value);
            }
            remove
            {
                DatabaseSelectedEvent = (DatabaseSelectedHandler)Delegate.Remove(DatabaseSelectedEvent, value);
            }
        }

        public PanelDatabaseChooserSqlServer(IDatabaseChooserConfiguration databaseChooserConfiguration)
        {
            InitializeComponent();

            TopMost = false;
            // A form with TopLevel false can be added to another control's Controls collection and
            // shown as an embedded panel; a top-level form cannot.
            TopLevel = false;
            this.DatabaseChooserConfiguration = databaseChooserConfiguration;
            MyName = "SqlServer";
        }

        /// <summary>
        /// Entry point after construction. It fills the server list, and selecting its first entry
        /// cascades through the server and user handlers to a connection check and a database list.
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

        public void ClearForm()
        {
            ClearForm(true, true);
        }
        public void ClearForm(bool clearUserNames)
        {
            ClearForm(clearUserNames, true);
        }
        /// <summary>
        /// User names are cleared only when clearUserNames is set, and the password is cleared when
        /// either flag is set. The database list, its text and the configuration's DatabaseName are
        /// always reset. For example, ClearForm(false, false) keeps the user names and password but
        /// forgets the chosen database.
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
                ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseName = "";
            }
            catch (Exception e)
            {
                string msg = "An error occurred in ClearForm: " + e.Message;
                MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// DatabaseName is written first and the server credentials next, so handlers of
        /// DatabaseSelected see a complete configuration.
        /// </summary>
        void SetSelectedDatabase()
        {
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseName = cboDatabases.Text;

            SetSelectedServer();

            if (DatabaseSelectedEvent != null)
            {
                DatabaseSelectedEvent();
            }
        }
        /// <summary>
        /// Copies the current controls into the configuration. CheckConnection and ConnectionString
        /// read only these values, so this must run after the user edits the fields and before any
        /// connection check.
        /// </summary>
        void SetSelectedServer()
        {
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword = txtPassword.Text;
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer = cboServer.Text;
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName = cboUserName.Text;

            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DataProviderType = DataProviderType;
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseType = DatabaseType;
        }
        /// <summary>
        /// Clears the user names, password and databases, then lists the user of each stored
        /// credential whose server matches the server text, ignoring case. Setting SelectedIndex to
        /// 0 raises cboUserName_SelectedIndexChanged, which can fill in a remembered password and
        /// the database list.
        /// </summary>
        void cboServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ClearForm(true);

                foreach (DatabaseServerCredentials databaseServersLoginReq in ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (string.Compare(cboServer.Text, databaseServersLoginReq.DatabaseServer, true) == 0)
                    {
                        cboUserName.Items.Add(databaseServersLoginReq.DatabaseUserName);
                    }
                }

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

        void cboUserName_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (DatabaseServerCredentials databaseServersLoginReq in ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
            {
                // Both server and user name must match, ignoring case; for example "SRV1"/"Sa"
                // matches a stored "srv1"/"sa".
                if (string.Compare(cboServer.Text, databaseServersLoginReq.DatabaseServer, true) == 0 && string.Compare(cboUserName.Text, databaseServersLoginReq.DatabaseUserName, true) == 0)
                {
                    if (databaseServersLoginReq.RememberPassword == true)
                    {
                        // The configuration's key material is copied onto the credential before
                        // GetDecryptedPassword, so decryption uses the configuration's current
                        // key, bytes and IV.
                        databaseServersLoginReq.EncryptionKey = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionKey;
                        databaseServersLoginReq.EncryptionBytes = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionBytes;
                        databaseServersLoginReq.EncryptionIV = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionIV;
                        txtPassword.Text = databaseServersLoginReq.GetDecryptedPassword();
                        chkRememberPassword.Checked = true;
                        // The decrypted password is pushed into the configuration before the check
                        // below, because CheckConnection reads the configuration, not the text
                        // box.
                        SetSelectedServer();

                        // Drops any earlier database list and the configuration's DatabaseName but
                        // keeps the user names and the password just filled in. The check that
                        // follows validates against master, so it does not need a database.
                        ClearForm(false, false);
                        if (CheckConnection(false, false))
                        {
                            UpdateDatabaseList();
                        }
                    }
                    else
                    {
                        // Without a remembered password only the check box changes; the password
                        // box keeps whatever it holds.
                        chkRememberPassword.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// The credential for the typed server and user is added if none matches and updated
        /// otherwise, and then the whole configuration is saved to file. Only after that are the
        /// controls copied into the configuration and the login checked. A failed check shows
        /// nothing here, because showError is false.
        /// </summary>
        void cboDatabases_DropDown(object sender, EventArgs e)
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
                ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).SaveToFile();
                SetSelectedServer();

                if (CheckConnection(false, false))
                {
                    bool ret = UpdateDatabaseList();
                    // This point is reached only when the login check passed, so a false result
                    // means GetDatabases returned null or no names; for example, a login that can
                    // see no databases.
                    if (ret == false)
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

        void cboDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SetSelectedDatabase also runs when UpdateDatabaseList selects the first entry,
                // so DatabaseSelected fires for that first database as well as for the user's own
                // picks.
                SetSelectedDatabase();
            }
            catch (Exception ex)
            {
                string msg = "An error occurred in cboDatabases_SelectedIndexChanged: " + ex.Message;
                MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Any key pressed in the server box clears the user names, password and databases, because
        /// the old entries belong to the previous server.
        /// </summary>
        void cboServer_KeyDown(object sender, KeyEventArgs e)
        {
            ClearForm();
        }
        void cboUserName_KeyDown(object sender, KeyEventArgs e)
        {
            // A key in the user name box keeps the user list but clears the password and the
            // databases.
            ClearForm(false, true);
        }
        void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // A key in the password box only drops the database list and DatabaseName; the typed
            // password stays.
            ClearForm(false, false);
        }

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
                // A new schema manager is made on each call from ConnectionString, so it uses the
                // credentials last copied into the configuration.
                schemaManager = SchemaManagerFactory.GetSchemaManager(((DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ConnectionString);
                databases = schemaManager.GetDatabases(chkOwnDB.Checked ? SqlServer.DatabaseNameListingOptions.DatabasesIOwnerOnly : SqlServer.DatabaseNameListingOptions.DatabasesCurrentUserCanAccess);
            }
            catch (Exception e)
            {
                MessageBox.Show("An exception occurred getting databases: " + e.Message);
            }

            return databases;
        }

        /// <summary>
        /// Lists the tables reachable through ConnectionString, which includes the configuration's
        /// DatabaseName. The tables therefore come from the database last selected. It returns null
        /// after showing a message if the lookup throws.
        /// </summary>
        public string[] GetTables()
        {
            ISchemaManager schemaManager = null;
            string[] ret = null;
            try
            {
                schemaManager = SchemaManagerFactory.GetSchemaManager(((DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ConnectionString);
                ret = schemaManager.GetTables();
            }
            catch (Exception e)
            {
                MessageBox.Show("An exception occurred getting tables: " + e.Message);
            }

            return ret;
        }


        /// <summary>
        /// Returns true only when the login check passes and at least one database name comes back.
        /// The list is cleared only after the check passes, so a failed check leaves the old
        /// entries. Selecting index 0 raises cboDatabases_SelectedIndexChanged, which records the
        /// first database and raises DatabaseSelected.
        /// </summary>
        public bool UpdateDatabaseList()
        {
            bool ret = false;
            try
            {
                if (CheckConnection(false, false))
                {
                    cboDatabases.Items.Clear();

                    string[] dbs = GetDatabases();

                    if (dbs != null && dbs.Length > 0)
                    {
                        cboDatabases.Items.AddRange(dbs);

                        cboDatabases.SelectedIndex = 0;
                        ret = true;
                    }

                }
            }
            catch (Exception e)
            {
                string msg = "Error getting databases: " + e.Message;
                MessageBox.Show("An exception occurred: " + msg);
            }

            return ret;
        }

        /// <summary>
        /// This overload always requires a database name, so it validates against the configured
        /// database rather than master.
        /// </summary>
        public bool CheckConnection(bool showError)
        {
            return CheckConnection(true, showError);
        }

        /// <summary>
        /// Returns false at once, with no message, unless the configured type is SqlServer.
        /// Otherwise the checks run in order: database name (only when mustHaveDatabase), then
        /// server, password and user name. The first empty field stops the others, and a message is
        /// shown only when showError is set. For example, with an empty server and an empty
        /// password only "Database server is missing" is reported. When every field is present the
        /// login is validated against the named database, or against master when no database is
        /// required. An exception always shows a message, whatever showError says.
        /// </summary>
        public bool CheckConnection(bool mustHaveDatabase, bool showError)
        {
            bool ret = true;
            try
            {
                string prepend = "";

                if (((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseType == DatabaseType.SqlServer)
                {
                    string databaseServer = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer;
                    string databaseName = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseName;
                    string databaseUserName = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName;
                    string databasePassword = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword;

                    // The data source manager is built from values read before the field checks,
                    // so it is created even when a check below fails and it is never used.
                    IDataSourceManager sqlDataSourceManager = new DataSourceManager(((DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, databaseServer, databaseName, databaseUserName, databasePassword);

                    if (mustHaveDatabase && string.IsNullOrEmpty(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseName))
                    {
                        ret = false;
                        if (showError)
                        {
                            MessageBox.Show(prepend + "Database is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                    }

                    if (ret == true)
                    {
                        if (string.IsNullOrEmpty(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer))
                        {
                            ret = false;
                            if (showError)
                            {
                                MessageBox.Show(prepend + "Database server is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (string.IsNullOrEmpty(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword))
                        {
                            ret = false;
                            if (showError)
                            {
                                MessageBox.Show(prepend + "Database password is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (string.IsNullOrEmpty(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName))
                        {
                            ret = false;
                            if (showError)
                            {
                                MessageBox.Show(prepend + "Database username is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (mustHaveDatabase)
                        {
                            if (sqlDataSourceManager.Validate(DatabaseType, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).DatabaseName) == false)
                            {
                                ret = false;
                                if (showError)
                                {
                                    MessageBox.Show(prepend + "Database login failed", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                }
                            }
                        }
                        else
                        {
                            // With no database required, validating against master tests only that
                            // the server accepts the login.
                            bool validationResult = sqlDataSourceManager.Validate(DatabaseType, "master");
                            if (validationResult == false)
                            {
                                ret = false;
                                if (showError)
                                {
                                    MessageBox.Show(prepend + "Database login failed", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                }
                            }
                        }
                    }
                }
                else
                {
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

        /// <summary>
        /// Clears the form and then adds each distinct server from the stored credentials.
        /// ClearForm does not touch cboServer, so entries from an earlier call stay; Contains
        /// compares the strings exactly, so "SRV" and "srv" both appear even though the other
        /// lookups ignore case. Selecting index 0 raises cboServer_SelectedIndexChanged for the
        /// first server.
        /// </summary>
        void LoadCredentials()
        {
            try
            {
                ClearForm();

                foreach (DatabaseServerCredentials databaseServersLoginReq in ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (cboServer.Items.Count > 0)
                    {
                        if (cboServer.Items.Contains(databaseServersLoginReq.DatabaseServer) == false)
                        {
                            cboServer.Items.Add(databaseServersLoginReq.DatabaseServer);
                        }
                    }
                    else
                    {
                        cboServer.Items.Add(databaseServersLoginReq.DatabaseServer);
                    }
                }

                if (cboServer.Items.Count > 0)
                {
                    cboServer.SelectedIndex = 0;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("An exception occurred binding to LoadCredentials: " + e.Message);
            }
        }

        /// <summary>
        /// The new credential takes the configuration's key material, and SetRememberedPassword
        /// receives both the password and whether it should be kept. The credential is only
        /// appended to the list; cboDatabases_DropDown saves the file afterwards.
        /// </summary>
        void AddCredential(DatabaseType databaseType, DataProviderType dataProviderType, string server, string userName, string password, bool shouldStorePassword)
        {
            DatabaseServerCredentials databaseServerCredentials = new DatabaseServerCredentials(((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionKey, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionBytes, ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionIV);
            databaseServerCredentials.DatabaseType = databaseType;
            databaseServerCredentials.DataProviderType = dataProviderType;
            databaseServerCredentials.DatabaseServer = server;
            databaseServerCredentials.DatabaseUserName = userName;
            databaseServerCredentials.SetRememberedPassword(password, shouldStorePassword);

            AddCredential(databaseServerCredentials);
        }
        void AddCredential(DatabaseServerCredentials databaseServerCredentials)
        {
            ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials.Add(databaseServerCredentials);
        }
        /// <summary>
        /// The loop does not stop at the first match, so every entry matching the server and user,
        /// ignoring case, is overwritten. The stored server and user names take the casing just
        /// typed; for example, a stored "srv1" becomes "SRV1".
        /// </summary>
        void UpdateCredential(DatabaseType databaseType, DataProviderType dataProviderType, string server, string userName, string password, bool shouldStorePassword)
        {
            if (((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials.Count > 0)
            {
                foreach (DatabaseServerCredentials databaseServersLoginReq in ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (string.Compare(server, databaseServersLoginReq.DatabaseServer, true) == 0 && string.Compare(userName, databaseServersLoginReq.DatabaseUserName, true) == 0)
                    {
                        databaseServersLoginReq.EncryptionKey = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionKey;
                        databaseServersLoginReq.EncryptionBytes = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionBytes;
                        databaseServersLoginReq.EncryptionIV = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionIV;
                        databaseServersLoginReq.DatabaseType = databaseType;
                        databaseServersLoginReq.DataProviderType = dataProviderType;
                        databaseServersLoginReq.DatabaseServer = server;
                        databaseServersLoginReq.DatabaseUserName = userName;
                        databaseServersLoginReq.SetRememberedPassword(password, shouldStorePassword);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the last matching credential, because the loop keeps going after a match, and
        /// null when none match. It also copies the configuration's key material onto each match it
        /// passes.
        /// </summary>
        DatabaseServerCredentials GetStoredCredential(string server, string userName)
        {
            DatabaseServerCredentials ret = null;
            if (((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials.Count > 0)
            {
                foreach (DatabaseServerCredentials databaseServersLoginReq in ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).StoredDatabasesServerCredentials)
                {
                    if (string.Compare(server, databaseServersLoginReq.DatabaseServer, true) == 0 && string.Compare(userName, databaseServersLoginReq.DatabaseUserName, true) == 0)
                    {
                        ret = databaseServersLoginReq;
                        ret.EncryptionKey = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionKey;
                        ret.EncryptionBytes = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionBytes;
                        ret.EncryptionIV = ((IDatabaseChooserConfiguration)DatabaseChooserConfiguration).EncryptionIV;
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// True when GetStoredCredential finds a match. Its side effect of copying key material
        /// onto the matching entries happens here too.
        /// </summary>
        bool CredentialIsStored(string server, string userName)
        {
            bool ret = false;
            DatabaseServerCredentials dslr = GetStoredCredential(server, userName);
            if (dslr != null)
            {
                ret = true;
            }

            return ret;
        }



    }
}
