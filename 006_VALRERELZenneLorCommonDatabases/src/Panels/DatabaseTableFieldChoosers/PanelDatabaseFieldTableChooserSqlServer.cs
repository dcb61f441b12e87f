/*
 * A WinForms form, made non-top-level so it can sit inside another control, where the user enters
 * SQL Server connection details and then picks a table and its Id, X and Y columns. Every value is
 * kept in the configuration object passed to the constructor: text boxes and combo boxes write to
 * it through data bindings. The connection string, validation and schema lookups all read from
 * that object, not from the controls. BindToConfiguration must be called after construction to
 * wire the bindings and, if the stored connection passes CheckConnection, to load the table and
 * column lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Core.Configurations;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.DataSources;
using VALREREL.ZenneLor.Common.Databases.Panels;
using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using System.Diagnostics;
using VALREREL.ZenneLor.Common.Databases;

namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableFieldChoosers
{
    public partial class PanelDatabaseFieldTableChooserSqlServer : Form, IDatabaseTableFieldChooserPanel
    {

        /// <summary>
        /// Stored as object but expected to implement IDatabaseTableFieldChooserConfiguration;
        /// GetTables and GetFields also cast it to the DatabaseChooserConfiguration class.
        /// </summary>
        public object DatabaseChooserConfiguration { get; set; }
        public TraceSource MyTraceSource { get; set; }
        public string MyName { get; set; }


        public string DatabaseFilePath { get; set; }
        public string DatabaseName { get; set; }
        public string DatabaseServer { get; set; }
        public string DatabaseUserName { get; set; }
        public string DatabasePassword { get; set; }

        /// <summary>
        /// Rebuilt on every read from the configuration's current server, database, user name and
        /// password, so edits made through the bound text boxes take effect on the next schema
        /// call.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                ConnectionStringManager connectionStringManager = new ConnectionStringManager(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DatabaseType, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseName, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword, null);
                return connectionStringManager.GetConnectionString(DataProviderType);
            }
        }
        /// <summary>
        /// Virtual, like DatabaseType, so a subclass can reuse this panel for another provider; the
        /// value picks the connection string format and the schema manager.
        /// </summary>
        public virtual DataProviderType DataProviderType
        {
            get
            {
                return DataProviderType.SqlServer;
            }

        }
        public virtual DatabaseType DatabaseType
        {
            get
            {
                return DatabaseType.SqlServer;
            }

        }

        /// <summary>
        /// Reads the table name from the configuration rather than from cboTables; the Text binding
        /// on cboTables is what keeps the two in step.
        /// </summary>
        public string Table
        {
            get
            {
                return ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).Table;
            }
        }


        public PanelDatabaseFieldTableChooserSqlServer(IDatabaseTableFieldChooserConfiguration databaseChooserConfiguration)
        {
            InitializeComponent();

            this.TopMost = false;
            // A Form with TopLevel false can be added to another control's Controls collection
            // instead of opening as its own window.
            this.TopLevel = false;

            DatabaseChooserConfiguration = databaseChooserConfiguration;

            MyName = "SqlServer";

        }

        /// <summary>
        /// Text boxes are bound first so the check below reads the saved connection values. The
        /// combo boxes are bound only after their lists are filled; adding each binding then loads
        /// the configuration's saved table and field names into the combo's Text.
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

         
            // The check runs with showError false, so a missing or failing connection leaves the
            // lists empty without a message box.
            if (CheckConnection(false))
            {
                UpdateTableList();
                UpdateFieldList();
            }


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
        /// Wired to the "Tables ..." button. Unlike the silent check in BindToConfiguration, this
        /// reports the first problem it finds. Refilling the tables selects index 0, which raises
        /// SelectedIndexChanged and reloads the field lists.
        /// </summary>
        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            if (CheckConnection(true))
            {
                UpdateTableList();
            }
        }
      

        public void UpdateTableList()
        {
            try
            {
                // Cleared before the lookup so stale table names do not remain when it fails.
                cboTables.Items.Clear();

                string[] fields = GetTables();
                // GetTables shows its own message box on failure and returns null, which leaves
                // the list empty here.
                if (fields != null)
                {
                    cboTables.Items.AddRange(fields);
                    if (fields.Length > 0)
                    {
                        // Selecting the first table raises cboTables_SelectedIndexChanged, which
                        // reloads the column lists.
                        cboTables.SelectedIndex = 0;
                    }
                }

            }
            catch (Exception e)
            {
                string msg = "Error getting database tables: " + e.Message;
                throw new Exception(msg, e);

            }
        }

        public string[] GetTables()
        {
            ISchemaManager schemaManager = null;
            string[] tables = null;

            try
            {
                // An InvalidCastException from this cast, when the configuration is not a
                // DatabaseChooserConfiguration, is caught below and shown like any other failure.
                schemaManager = SchemaManagerFactory.GetSchemaManager(((DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ConnectionString);
                schemaManager.Open();

                tables = schemaManager.GetTables();
            }
            catch (Exception e)
            {

                // Closing is guarded by the connection state, so the finally block skips a second
                // Close after this one has run.
                if (schemaManager != null && schemaManager.Connection != null && schemaManager.Connection.State != ConnectionState.Closed)
                {
                    schemaManager.Close();
                }
                MessageBox.Show("An exception occurred getting tables: " + e.Message);
            }
            finally
            {
                if (schemaManager != null && schemaManager.Connection != null && schemaManager.Connection.State != ConnectionState.Closed)
                {
                    schemaManager.Close();
                }
            }

            return tables;



        }


        public void UpdateFieldList()
        {
            try
            {
                // All three lists are cleared first; a null or empty column array from GetFields
                // leaves them empty with nothing selected.
                cboFieldId.Items.Clear();
                cboFieldX.Items.Clear();
                cboFieldY.Items.Clear();

                string[] fields = GetFields();
                if (fields != null && fields.Length > 0)
                {
                    // The same column array fills each combo and each selects the first column.
                    // For columns {"Id", "Lon", "Lat"} the Id, X and Y fields all show "Id" until
                    // the user changes them.
                    cboFieldId.Items.AddRange(fields);
                    cboFieldId.SelectedIndex = 0;

                    cboFieldX.Items.AddRange(fields);
                    cboFieldX.SelectedIndex = 0;

                    cboFieldY.Items.AddRange(fields);
                    cboFieldY.SelectedIndex = 0;
                }

            }
            catch (Exception e)
            {
                string msg = "Error getting database fields: " + e.Message;
                throw new Exception(msg, e);

            }
        }

        public string[] GetFields()
        {
            ISchemaManager schemaManager = null;
            string[] columnNames = null;

            try
            {
                schemaManager = SchemaManagerFactory.GetSchemaManager(((DatabaseChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ConnectionString);
                schemaManager.Open();

                // Uses the Table property, so columns come from the table named in the
                // configuration.
                columnNames = schemaManager.GetColumnNames(Table);
            }
            catch (Exception e)
            {

                if (schemaManager != null && schemaManager.Connection != null && schemaManager.Connection.State != ConnectionState.Closed)
                {
                    schemaManager.Close();
                }
                MessageBox.Show("An exception occurred getting fields: " + e.Message);
            }
            finally
            {
                if (schemaManager != null && schemaManager.Connection != null && schemaManager.Connection.State != ConnectionState.Closed)
                {
                    schemaManager.Close();
                }
            }

            return columnNames;
        }



        /// <summary>
        /// Returns true only when database name, server, password and user name are all non-empty
        /// and the login check passes. Checks run in that order and stop at the first failure, so
        /// only one message appears; with empty name and password the user sees only "Database is
        /// missing". The comparisons are against "" only, so a null value passes them and reaches
        /// Validate.
        /// </summary>
        public bool CheckConnection(bool showError)
        {
            bool acceptable = true;
            string errorText = "";

            // Built before the field checks but used only by the final Validate call, which runs
            // only when all four fields are non-empty.
            IDataSourceManager dataSourceManager = new DataSourceManager(((IDatabaseTableChooserConfiguration)DatabaseChooserConfiguration).PathToDatabaseDLLs, DataProviderType, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseName, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword, null);

            if (((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseName == "")
            {
                acceptable = false;
                if (showError)
                {
                    MessageBox.Show(errorText + "Database is missing", "Missing input field", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
            }
            else if (((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseServer == "")
            {
                acceptable = false;
                if (showError)
                {
                    MessageBox.Show(errorText + "Database server is missing", "Missing input field", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
            }
            else if (((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabasePassword == "")
            {
                acceptable = false;
                if (showError)
                {
                    MessageBox.Show(errorText + "Database password is missing", "Missing input field", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
            }
            else if (((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseUserName == "")
            {
                acceptable = false;
                if (showError)
                {
                    MessageBox.Show(errorText + "Database username is missing", "Missing input field", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
            }
            else if (!dataSourceManager.Validate(DatabaseType, ((IDatabaseTableFieldChooserConfiguration)DatabaseChooserConfiguration).DatabaseName))
            {
                acceptable = false;
                if (showError)
                {
                    MessageBox.Show(errorText + "Database login failed", "Login failed", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
            }

            return acceptable;
        }

        /// <summary>
        /// Fires when a table list is refilled as well as when the user picks a table, so the
        /// column lists follow the current table.
        /// </summary>
        private void cboTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateFieldList();
        }
    }
}
