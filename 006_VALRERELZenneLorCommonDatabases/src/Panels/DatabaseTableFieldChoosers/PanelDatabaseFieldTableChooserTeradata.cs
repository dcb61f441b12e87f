/*
 * Lets a user pick a Teradata table and its Id, X and Y columns, and works as a chooser panel
 * embedded in a host window. The server, database, user and password boxes are data-bound to a
 * shared configuration object, and every connection string, schema query and login check reads its
 * values from that object rather than from the controls. BindToConfiguration wires the text boxes,
 * fills the table and field lists if a silent connection check passes, then binds the combo boxes.
 * Clicking the Tables button or choosing a table refills the lists through UpdateTableList and
 * UpdateFieldList, which open and close a schema manager for each query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Configurations;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;

namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableFieldChoosers
{
    public partial class PanelDatabaseFieldTableChooserTeradata : System.Windows.Forms.Form, Interfaces.IDatabaseTableFieldChooserPanel
    {
        #region Properties


        /// <summary>
        /// Holds the configuration every other member reads; it is typed as Object, so each use
        /// casts it to IDatabaseTableFieldChooserConfiguration or to the concrete
        /// DatabaseChooserConfiguration class.
        /// </summary>
        public Object DatabaseChooserConfiguration { get; set; }


        public System.Diagnostics.TraceSource MyTraceSource { get; set;}
        public string MyName { get; set;}
        #region ConnectionString
        public string ConnectionString
        {
            get
            {
                // Builds a new connection string on every read from the configuration's current
                // DLL path, server, database, user name and password, so edits made through the
                // bound text boxes take effect on the next query.
                IConnectionStringManager csm = new ConnectionStringManager(((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs,DatabaseType, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseName, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword, null);
                return csm.GetConnectionString(DataProviderType);
            }
        }
        #endregion
        #region DataProviderType
        public DataProviderType DataProviderType
        {
            get
            {
                return Core.Databases.DataProviderType.Teradata;
            }
        }
        #endregion
        #region DatabaseType
        public DatabaseType DatabaseType
        {
            get
            {
                return Core.Databases.DatabaseType.Teradata;
            }
        }
        #endregion
        #region Interface or Abstract Parameters
        #region DatabaseFilePath
        /// <summary>
        /// These auto-properties are separate from the configuration object; the connection string,
        /// checks and queries in this class read the configuration's values instead.
        /// </summary>
        public string DatabaseFilePath
        {
            get;
            set;
        }
        #endregion
        #region DatabaseName

        public string DatabaseName
        {
            get;
            set;
        }
        #endregion
        #region DatabaseServer
        public string DatabaseServer
        {
            get;
            set;
        }
        #endregion
        #region DatabaseUserName
        public string DatabaseUserName
        {
            get;
            set;
        }
        #endregion
        #region DatabasePassword
        public string DatabasePassword
        {
            get;
            set; 
        }
        #endregion
        #endregion
        #region Table
        public string Table
        {
            get
            {
                // Column lookups use this configuration value, not the combo box's own text, so
                // the selected table only matters once the binding has written it into the
                // configuration.
                return ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).Table;
            }
        }
        #endregion

        #endregion


        #region Constructors

        public PanelDatabaseFieldTableChooserTeradata(IDatabaseTableFieldChooserConfiguration databaseChooserConfiguration)
        {
            InitializeComponent();

            // A form must not be top-level to be added as a child control of another window, which
            // is how this panel is hosted.
            TopMost = false;
            TopLevel = false;

            DatabaseChooserConfiguration = databaseChooserConfiguration;
            MyName = "Teradata";
        }
        #endregion
        #region Functions


        /// <summary>
        /// The text boxes are bound first so the configuration holds their values before the
        /// connection check. Clearing each binding before adding it lets the method be called again
        /// without a duplicate-binding error.
        /// </summary>
        public void BindToConfiguration()
        {
            txtDatabase.DataBindings.Clear();
            txtDatabase.DataBindings.Add("Text", DatabaseChooserConfiguration, "DatabaseName", true, DataSourceUpdateMode.OnPropertyChanged);

            txtDatabaseServer.DataBindings.Clear();
            txtDatabaseServer.DataBindings.Add("Text", DatabaseChooserConfiguration, "DatabaseServer", true, DataSourceUpdateMode.OnPropertyChanged);

            txtPassword.DataBindings.Clear();
            txtPassword.DataBindings.Add("Text", DatabaseChooserConfiguration, "DatabasePassword", true, DataSourceUpdateMode.OnPropertyChanged);

            txtUsername.DataBindings.Clear();
            txtUsername.DataBindings.Add("Text", DatabaseChooserConfiguration, "DatabaseUserName", true, DataSourceUpdateMode.OnPropertyChanged);

            // Passes false so no message boxes appear while binding; if any field is empty or the
            // login fails, the lists stay as they are.
            if (CheckConnection(false))
            {
                UpdateTableList();
                UpdateFieldList();
            }

            // The combo boxes are bound only after their lists are filled, so the saved Table and
            // field names from the configuration are pushed into the controls instead of being
            // overwritten by the index-0 selection the fill routines make.
            cboTables.DataBindings.Clear();
            cboTables.DataBindings.Add("Text", DatabaseChooserConfiguration, "Table", true, DataSourceUpdateMode.OnPropertyChanged);

            cboFieldId.DataBindings.Clear();
            cboFieldId.DataBindings.Add("Text", DatabaseChooserConfiguration, "FieldId", true, DataSourceUpdateMode.OnPropertyChanged);
            
            cboFieldX.DataBindings.Clear();
            cboFieldX.DataBindings.Add("Text", DatabaseChooserConfiguration, "FieldX", true, DataSourceUpdateMode.OnPropertyChanged);

            cboFieldY.DataBindings.Clear();
            cboFieldY.DataBindings.Add("Text", DatabaseChooserConfiguration, "FieldY", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Wired to the Tables button; unlike BindToConfiguration it shows validation errors and
        /// refreshes only the table list, leaving the field list to the table selection event.
        /// </summary>
        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            if (CheckConnection(true))
            {
                UpdateTableList();
            }
        }

        /// <summary>
        /// Clears the list first, so a failed lookup, which makes GetTables return null, leaves the
        /// combo empty. Selecting index 0 raises cboTables_SelectedIndexChanged, which reloads the
        /// field lists.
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
                        cboTables.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception exc)
            {
                string msg = "Error getting database tables: " + exc.Message;
                // Wraps the original exception so callers see the step that failed while keeping
                // the inner cause.
                throw new Exception(msg, exc);
            }

        }

        /// <summary>
        /// Returns the table names, or null when opening or querying fails; in that case the error
        /// is shown in a message box instead of being thrown, so callers must test for null.
        /// </summary>
        public string[] GetTables()
        {
            ISchemaManager sm = null;
            string[] ret = null;

            try
            {
                // The cast to the concrete DatabaseChooserConfiguration class means a
                // configuration of any other type throws here, which the catch below reports as a
                // message box.
                sm = SchemaManagerFactory.GetSchemaManager(((DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ConnectionString);
                sm.Open();
                ret = sm.GetTables();
            }
            catch (Exception exc)
            {
                if (sm != null)
                {
                    if (sm.Connection != null)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }
                }
                MessageBox.Show("An exception occurred getting tables: " + exc.Message);
            }
            finally
            {
                // The connection is closed here when it is still open, whether the query succeeded
                // or failed.
                if (sm != null)
                {
                    if (sm.Connection != null)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }
                }
            }
            return ret;

        }


        /// <summary>
        /// Each of the three combo boxes is cleared and then given the same column list, with the
        /// first column selected in each; when there are no columns, all three are left empty.
        /// </summary>
        public void UpdateFieldList()
        {
            ISchemaManager sm = null;

            try
            {
                cboFieldId.Items.Clear();
                cboFieldX.Items.Clear();
                cboFieldY.Items.Clear();

                string[] fields = GetFields();
                if (fields != null && fields.Length > 0)
                {
                    cboFieldId.Items.AddRange(fields);

                    cboFieldId.SelectedIndex = 0;

                    cboFieldX.Items.AddRange(fields);

                    cboFieldX.SelectedIndex = 0;

                    cboFieldY.Items.AddRange(fields);

                    cboFieldY.SelectedIndex = 0;
                }

            }
            catch (Exception exc)
            {
                if (sm != null)
                {
                    if (sm.Connection != null)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }
                }

                string msg = "Error getting database fields: " + exc.Message;
                // Unlike GetFields, failures here propagate as a wrapped exception to the caller.
                throw new Exception(msg, exc);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm.Connection != null)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the columns of the configuration's Table; like GetTables it returns null on
        /// failure after showing a message box.
        /// </summary>
        public string[] GetFields()
        {
            ISchemaManager sm = null;
            string[] ret = null;

            try
            {
                sm = SchemaManagerFactory.GetSchemaManager(((DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ConnectionString);
                sm.Open();
                ret = sm.GetColumnNames(Table);
            }
            catch (Exception exc)
            {
                if (sm != null)
                {
                    if (sm.Connection != null)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }
                }
                MessageBox.Show("An exception occurred getting fields: " + exc.Message);
            }
            finally
            {
                if (sm != null)
                {
                    if (sm.Connection != null)
                    {
                        if (sm.Connection.State != ConnectionState.Closed)
                        {
                            sm.Close();
                        }
                    }
                }
            }
            return ret;

        }

        /// <summary>
        /// Returns true only when the database name, server, password and user name are all
        /// non-empty and the data source manager validates the login. The checks stop at the first
        /// failure, so with an empty name and an empty server only "Database is missing" is shown.
        /// The comparisons are against the empty string, so a null value passes them and is left to
        /// the login validation.
        /// </summary>
        public bool CheckConnection(bool showError)
        {
            bool ret = true;
            string msg = "";

            // The manager is created before the field checks, from the same configuration values
            // the checks then inspect.
            IDataSourceManager myDataSourceManager = new DataSourceManager(((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseName, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword, null);

            if (((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseName == "")
            {
                ret = false;
                if (showError)
                {
                    MessageBox.Show(msg + "Database is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
            else if (((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer == "")
            {
                ret = false;
                if (showError)
                {
                    MessageBox.Show(msg + "Database server is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
            else if (((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword == "")
            {
                ret = false;
                if (showError)
                {
                    MessageBox.Show(msg + "Database password is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
            else if (((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName == "")
            {
                ret = false;
                if (showError)
                {
                    MessageBox.Show(msg + "Database username is missing", "Missing input field", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
            else if (!myDataSourceManager.Validate(DatabaseType, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseName))
            {
                ret = false;
                if (showError)
                {
                    MessageBox.Show(msg + "Database login failed", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }

            return ret;
        }


        #endregion

        /// <summary>
        /// Fires when UpdateTableList selects index 0 as well as on user choice, so each table-list
        /// refresh also triggers a column reload.
        /// </summary>
        private void cboTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateFieldList();
        }


    }
}
