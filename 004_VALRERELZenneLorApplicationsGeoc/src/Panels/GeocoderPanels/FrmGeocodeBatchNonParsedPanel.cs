/*
 * Runs a batch geocode over a database table chosen by the user, with column mapping, output-field
 * selection and a choice of local, remote or external geocoders. The constructor builds seven
 * output-field mapping sets and a dialog panel for each, then hosts a table chooser whose
 * TableSelected event drives OnTableSelected, which reloads the column combos and unlocks the
 * output checkboxes. Each output checkbox sets its mapping's Enabled flag and, for database
 * output, opens that group's dialog against a fresh schema manager. btnGeocodeAll_Click packs the
 * controls and GeocoderConfiguration into a BatchNonParsed options object and starts the
 * BackgroundWorker, whose DoWork, ProgressChanged and RunWorkerCompleted handlers run the batch,
 * report progress and reset the buttons. The host must set TraceSource, FrmGeocodeOutput, both
 * tool strip items and GeocoderConfiguration before Load and before the first run, because most
 * handlers dereference them without null checks.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VALREREL.ZenneLor.AddressProcessing.Core.Metadata.OutputFields;
using VALREREL.ZenneLor.AddressProcessing.Core.Panels.OutputFieldPanels;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.OutputFieldPanels;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Runners;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Census.Metadata.OutputFields;
using VALREREL.ZenneLor.Common.Census.Panels.OutputFieldPanels;
using VALREREL.ZenneLor.Common.Census.PointIntersecters;
using VALREREL.ZenneLor.Common.Census.PointIntersecters.Interfaces;
using VALREREL.ZenneLor.Common.Census.Tiger1990.PointIntersecters;
using VALREREL.ZenneLor.Common.Census.Tiger2008.PointIntersecters;
using VALREREL.ZenneLor.Common.Census.Tiger2010.PointIntersecters;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableChoosers;
using VALREREL.ZenneLor.Common.Databases.Runners.Metadata.OutputFields;
using VALREREL.ZenneLor.Common.Databases.Runners.Options;
using VALREREL.ZenneLor.Common.Databases.Runners.Panels.OutputFieldPanels;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Forms.Utils.ComboBoxes;
using VALREREL.ZenneLor.Common.Threading.ProgressStates;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;
using VALREREL.ZenneLor.Common.Utils.FileBrowsers;
using VALREREL.ZenneLor.Common.Utils.Files;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Geocoding.Core;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.OutputFields;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using VALREREL.ZenneLor.Geocoding.Core.Runners.Databases;

#endregion

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.GeocoderPanels
{
    public partial class FrmGeocodeBatchNonParsedPanel : Form
    {
        #region Properties
        /// <summary>
        /// Written to by nearly every handler and passed into each runner; only the missing-API-key
        /// branch checks it for null, so it must be assigned before Cancel, Geocode or progress
        /// events fire.
        /// </summary>
        public TraceSource TraceSource { get; set; }
        /// <summary>
        /// ProgressChanged reads IsHidden and calls AddGeocode on every report that carries a
        /// UserState, so this must be non-null even when Show Output is unchecked.
        /// </summary>
        public FrmGeocodeOutput FrmGeocodeOutput { get; set; }
        /// <summary>
        /// Set from ProgressPercentage on every progress report, including reports without a
        /// UserState.
        /// </summary>
        public ToolStripProgressBar ToolStripProgressBar { get; set; }
        /// <summary>
        /// Receives the percent, count and remaining-time text built in ProgressChanged.
        /// </summary>
        public ToolStripStatusLabel ToolStripStatusLabel { get; set; }

        /// <summary>
        /// Shared by reference with the table chooser panel, the field dialogs and the options
        /// built at run time; each of them reads the current values when it runs, so the table and
        /// database type in force are those present at the moment of the click or event.
        /// </summary>
        public DatabaseTableChooserConfiguration DatabaseInputConfiguration { get; set; }
        /// <summary>
        /// Replaced with a new, unopened instance each time a database-output field dialog is about
        /// to open; it is handed to that dialog and not opened or closed here.
        /// </summary>
        public ISchemaManager SchemaManagerInputDatabase { get; set; }


        /// <summary>
        /// One dialog per output-field group, created once in the constructor and reused; each
        /// checkbox handler re-assigns its mappings, schema manager and table name before showing
        /// it.
        /// </summary>
        public FrmOutputGeocodeFieldsPanel FrmOutputGeocodeFieldsPanel { get; set; }
        public FrmOutputNonParsedAddressFieldsPanel FrmOutputInputAddressFieldsPanel { get; set; }
        public FrmOutputAddressFieldsPanel FrmOutputParsedAddressFieldsPanel { get; set; }
        public FrmOutputAddressFieldsPanel FrmOutputMatchedAddressFieldsPanel { get; set; }
        public FrmOutputReferenceFeatureFieldsPanel FrmOutputReferenceFeatureFieldsPanel { get; set; }
        public FrmOutputCensusFieldsPanel FrmOutputCensusFieldsPanel { get; set; }
        public FrmOutputBookKeepingFieldsPanel FrmOutputBookKeepingFieldsPanel { get; set; }


        /// <summary>
        /// Built in SetupOutputFieldMappings; the checkboxes toggle their Enabled flags, the
        /// dialogs edit them, and the same instances are placed into the run options, so those
        /// edits carry into the batch.
        /// </summary>
        public OutputDatabaseFieldMappings OutputGeocodeFieldMappings { get; set; }
        public OutputDatabaseFieldMappings OutputParsedAddressFieldMappings { get; set; }
        public OutputDatabaseFieldMappings OutputInputAddressFieldMappings { get; set; }
        public OutputDatabaseFieldMappings OutputMatchedAddressFieldMappings { get; set; }
        public OutputDatabaseFieldMappings OutputReferenceFeatureFieldMappings { get; set; }
        public OutputDatabaseFieldMappings OutputCensusFieldMappings { get; set; }
        public OutputDatabaseFieldMappings OutputBookKeepingFieldMappings { get; set; }

        /// <summary>
        /// Read by Load, the Geocode click and DoWork; the Geocode click also writes a new census
        /// point intersector into it on each run, so the object is changed, not just read.
        /// </summary>
        public VALREREL.ZenneLor.Geocoding.Core.Configurations.GeocoderConfiguration GeocoderConfiguration { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Order matters here: mappings must exist before the panels that receive them, and
        /// InitializeComponent must run before panelDatabaseChooser is used to host the table
        /// chooser.
        /// </summary>
        public FrmGeocodeBatchNonParsedPanel(DatabaseTableChooserConfiguration databaseInputConfiguration)
        {
            DatabaseInputConfiguration = databaseInputConfiguration;
            DatabaseInputConfiguration.EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
            DatabaseInputConfiguration.EncryptionIV = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };

            // The panels below are constructed with these mapping instances, so this call must
            // come first or they would receive nulls.
            SetupOutputFieldMappings();

            // The geocode panel gets no prefix; the others get P_, I_, M_, F_, C_ and B_. Parsed
            // and matched address groups use the same panel type and the same field catalog, so
            // the prefix is their only constructor difference.
            FrmOutputGeocodeFieldsPanel = new FrmOutputGeocodeFieldsPanel(OutputGeocodeFieldMappings, null);
            FrmOutputParsedAddressFieldsPanel = new FrmOutputAddressFieldsPanel(OutputParsedAddressFieldMappings, "P_");
            FrmOutputInputAddressFieldsPanel = new FrmOutputNonParsedAddressFieldsPanel(OutputInputAddressFieldMappings, "I_");
            FrmOutputMatchedAddressFieldsPanel = new FrmOutputAddressFieldsPanel(OutputMatchedAddressFieldMappings, "M_");
            FrmOutputReferenceFeatureFieldsPanel = new FrmOutputReferenceFeatureFieldsPanel(OutputReferenceFeatureFieldMappings, "F_");
            FrmOutputCensusFieldsPanel = new FrmOutputCensusFieldsPanel(OutputCensusFieldMappings, "C_");
            FrmOutputBookKeepingFieldsPanel = new FrmOutputBookKeepingFieldsPanel(OutputBookKeepingFieldMappings, "B_");


            // Display names for each dialog, one per output-field group.
            FrmOutputGeocodeFieldsPanel.FormName = "Geocode";
            FrmOutputParsedAddressFieldsPanel.FormName = "Parsed Address";
            FrmOutputInputAddressFieldsPanel.FormName = "Input Address";
            FrmOutputMatchedAddressFieldsPanel.FormName = "Matched Address";
            FrmOutputReferenceFeatureFieldsPanel.FormName = "Reference Feature";
            FrmOutputCensusFieldsPanel.FormName = "Census Values";
            FrmOutputBookKeepingFieldsPanel.FormName = "BookKeeping Values";

            // Creates the designer controls, including panelDatabaseChooser and the checkboxes
            // whose handlers use the panels built above.
            InitializeComponent();

            // The chooser shares DatabaseInputConfiguration with this form, so a table picked
            // there is what OnTableSelected and later steps read.
            PanelDatabaseTableChooserContainer panelInputDatabaseTableChooser = new PanelDatabaseTableChooserContainer(DatabaseInputConfiguration);
            // Attached before BindToConfiguration, so a selection event raised while binding is
            // not missed.
            panelInputDatabaseTableChooser.TableSelected += OnTableSelected;
            panelInputDatabaseTableChooser.TopMost = false;
            panelInputDatabaseTableChooser.Visible = true;
            panelDatabaseChooser.Controls.Add(panelInputDatabaseTableChooser);
            panelInputDatabaseTableChooser.BindToConfiguration();
        }

        /// <summary>
        /// Runs after each table choice: sets which output targets are allowed, resets the Geocode
        /// button, unlocks checkboxes by provider and reloads the column combos.
        /// </summary>
        public void OnTableSelected()
        {
            
            // Only these six server database types may receive results written back into the input
            // table; any other DatabaseType disables that option.
            if (DatabaseInputConfiguration.DatabaseType == DatabaseType.Oracle
                || DatabaseInputConfiguration.DatabaseType == DatabaseType.MySql
                || DatabaseInputConfiguration.DatabaseType == DatabaseType.Postgresql
                || DatabaseInputConfiguration.DatabaseType == DatabaseType.SqlServer
                || DatabaseInputConfiguration.DatabaseType == DatabaseType.SqlServer2008
                || DatabaseInputConfiguration.DatabaseType == DatabaseType.SqlServer2012)
            {
                rdoOutputToInputDatabase.Enabled = true;
            }
            else
            {
                rdoOutputToInputDatabase.Enabled = false;
                // Forcing the text-file option keeps a disabled database option from staying
                // selected.
                rdoOutputToTextFile.Checked = true;
            }

          
          
            // After a table change the Geocode button stays off until the Geocode Fields checkbox
            // handler runs; since CheckedChanged only fires on a change, an already-checked box
            // must be unchecked and checked again.
            DisableGeocodeButton();
            EnableOutputFieldCheckBoxes();
            RefreshInputFields(true);
        }


        /// <summary>
        /// Opens a schema manager from the current configuration, empties all seven column combos,
        /// then refills them with the table's column names when showFields is true; with showFields
        /// false the combos are just left empty. Failures are rethrown wrapped, after the
        /// connection is closed.
        /// </summary>
        private void RefreshInputFields(bool showFields)
        {
            
            ISchemaManager schemaManager = null;
            try
            {
                // Built from the same DLL path, provider and connection string that the run
                // options later use, so the listed columns come from the database the batch will
                // read.
                schemaManager = SchemaManagerFactory.GetSchemaManager(DatabaseInputConfiguration.PathToDatabaseDLLs, DatabaseInputConfiguration.DataProviderType, DatabaseInputConfiguration.DatabaseConnectionString);
                schemaManager.Open();

                // Cleared first so columns from a previously chosen table do not linger, even when
                // the new table yields none.
                cboInputFieldId.Items.Clear();
                cboInputFieldAddress.Items.Clear();
                cboInputFieldCity.Items.Clear();
                cboInputFieldState.Items.Clear();
                cboInputFieldZip.Items.Clear();
                cboInputFieldOther.Items.Clear();
                cboInputFieldFilterField.Items.Clear();


                if (showFields)
                {

                    string databaseName = DatabaseInputConfiguration.DatabaseName;
                    string tableName = DatabaseInputConfiguration.Table;

                    // An empty table name skips the column query and leaves the combos empty.
                    if (!string.IsNullOrEmpty(tableName))
                    {
                        TableColumn[] columns = schemaManager.GetColumns(databaseName, tableName, false);

                        // A null or empty column list also leaves every combo empty.
                        if (columns != null && columns.Length > 0)
                        {
                            // One array of names feeds all seven combos, so they list the same
                            // columns in the schema manager's order.
                            string[] array = new string[columns.Length];

                            for (int i = 0; i < columns.Length; i++)
                            {
                                array[i] = columns[i].Name;
                            }

                            cboInputFieldId.Items.AddRange(array);
                            cboInputFieldAddress.Items.AddRange(array);
                            cboInputFieldCity.Items.AddRange(array);
                            cboInputFieldState.Items.AddRange(array);
                            cboInputFieldZip.Items.AddRange(array);
                            cboInputFieldOther.Items.AddRange(array);
                            cboInputFieldFilterField.Items.AddRange(array);

                            // Five combos get a hint string to pre-pick a likely column; Other and
                            // Filter Field get no hint.
                            ComboBoxUtils.HighlightItemInComboBox(cboInputFieldId, "uniqueID");
                            ComboBoxUtils.HighlightItemInComboBox(cboInputFieldAddress, "addr");
                            ComboBoxUtils.HighlightItemInComboBox(cboInputFieldCity, "city");
                            ComboBoxUtils.HighlightItemInComboBox(cboInputFieldState, "state");
                            ComboBoxUtils.HighlightItemInComboBox(cboInputFieldZip, "zip");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Closed here before rethrowing; the finally block repeats the state check, so an
                // already closed connection is not closed again.
                if (schemaManager != null && schemaManager.Connection != null && schemaManager.Connection.State != ConnectionState.Closed)
                {
                    schemaManager.Close();
                }
                string msg = "Error getting database tables: " + e.Message;
                // The original exception is kept as InnerException and the message gains an "Error
                // getting database tables:" prefix.
                throw new Exception(msg, e);
            }
            finally
            {
                if (schemaManager != null && schemaManager.Connection != null && schemaManager.Connection.State != ConnectionState.Closed)
                {
                    schemaManager.Close();
                }
            }
        }




        #endregion

        #region Methods
        /// <summary>
        /// CancelAsync only raises CancellationPending; the runner has to notice it, and the Cancel
        /// button stays enabled until RunWorkerCompleted resets it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            TraceSource.TraceEvent(TraceEventType.Information, (int)ProcessEvents.Cancelling, "Cancelling");
            backgroundWorker.CancelAsync();
        }

        /// <summary>
        /// Validates the remote API key, prepares the UI, fills a BatchNonParsed options object
        /// from controls and GeocoderConfiguration, installs a census intersector for the
        /// configured year and starts the worker with the options as its argument.
        /// </summary>
        private void btnGeocodeAll_Click(object sender, EventArgs e)
        {
            try
            {
                // With a remote server and an empty API key the click stops before any options are
                // built or the worker starts.
                if (GeocoderConfiguration.ServerConfiguration.ShouldUseRemoteServer && string.IsNullOrEmpty(GeocoderConfiguration.ServerConfiguration.ApiKey))
                {
                    string message = "API Key is Missing";
                    if (TraceSource != null)
                    {
                        TraceSource.TraceEvent(TraceEventType.Error, (int)ExceptionEvents.ExceptionOccurred, message);
                    }

                    MessageBox.Show(this, message, "Remote Geocoding Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnGeocodeAll.Enabled = true;
                    return;
                }


                // Shown before starting so IsHidden is already false when the first progress
                // report arrives; otherwise ProgressChanged does not feed it.
                if (chkShowBatchOutput.Checked)
                {
                    ShowOutputGeocodeWindow();
                }
                // Geocode is disabled before RunWorkerAsync so a second click cannot start the
                // busy worker, which BackgroundWorker rejects with InvalidOperationException.
                DisableGeocodeButton();
                btnCancel.Enabled = true;

                BatchNonParsed options = new BatchNonParsed();
                options.Version = GeocoderConfiguration.Version;
                options.DataProviderType = DatabaseInputConfiguration.DataProviderType;
                options.DatabaseType = DatabaseInputConfiguration.DatabaseType;
                options.DatabaseConnectionString = DatabaseInputConfiguration.DatabaseConnectionString;
                options.PathToDatabaseDLLs = DatabaseInputConfiguration.PathToDatabaseDLLs;
                options.Table = DatabaseInputConfiguration.Table;
                options.NonProcessedOnly = chkNonProcessedOnly.Checked;
                // Fixed to true here; no control on this form sets it.
                options.AbortOnError = true;

                // The delay is copied only when the text passes StringUtils.IsDouble; for example
                // "250" becomes 250.0, while empty or non-numeric text leaves the options' default
                // untouched.
                if (StringUtils.IsDouble(txtDelay.Text))
                {
                    options.Delay = Convert.ToDouble(txtDelay.Text);
                }

                //Filtering
                options.ShouldFilterInputData = chkFilterInputData.Checked;
                // The filter field is read from SelectedItem, while the address mappings below
                // read the combos' Text.
                if (options.ShouldFilterInputData)
                {
                    options.FieldFilterField = (string)cboInputFieldFilterField.SelectedItem;
                    options.FieldFilterValue = txtFilterValue.Text;
                }

                // These three flags come from the optimization settings, not from controls on this
                // form.
                options.ShouldLeaveDatabaseConnectionOpen = GeocoderConfiguration.OptimizationConfiguration.ShouldKeepInputDatabaseConnectionOpen;
                options.ShouldUseDataReader = GeocoderConfiguration.OptimizationConfiguration.ShouldUseDataReader;
                options.ShouldOrderWorkByIdField = GeocoderConfiguration.OptimizationConfiguration.ShouldOrderByIdField;

                // Text is read, so a typed column name is passed as-is, and an untouched combo
                // passes an empty string.
                options.FieldId = cboInputFieldId.Text;
                options.FieldAddress = cboInputFieldAddress.Text;
                options.FieldCity = cboInputFieldCity.Text;
                options.FieldState = cboInputFieldState.Text;
                options.FieldZip = cboInputFieldZip.Text;
                options.FieldOther = cboInputFieldOther.Text;


                // Seven connection strings to SQL Server census databases are built from the local
                // server path, user name and password, one per database name, whether or not
                // census output is enabled.
                string census1990point = ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType.SqlServer, GeocoderConfiguration.ServerConfiguration.LocalServerPath, "CensusTracts1990", GeocoderConfiguration.ServerConfiguration.LocalServerUserName, GeocoderConfiguration.ServerConfiguration.LocalServerPassword, null).GetConnectionString(DataProviderType.Ado);

                string census2000point = ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType.SqlServer, GeocoderConfiguration.ServerConfiguration.LocalServerPath, "Tiger2008CensusAreas", GeocoderConfiguration.ServerConfiguration.LocalServerUserName, GeocoderConfiguration.ServerConfiguration.LocalServerPassword, null).GetConnectionString(DataProviderType.Ado);
                string census2000state = ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType.SqlServer, GeocoderConfiguration.ServerConfiguration.LocalServerPath, "Census2008StateFiles", GeocoderConfiguration.ServerConfiguration.LocalServerUserName, GeocoderConfiguration.ServerConfiguration.LocalServerPassword, null).GetConnectionString(DataProviderType.Ado);
                string census2000country = ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType.SqlServer, GeocoderConfiguration.ServerConfiguration.LocalServerPath, "Census2008CountryFiles", GeocoderConfiguration.ServerConfiguration.LocalServerUserName, GeocoderConfiguration.ServerConfiguration.LocalServerPassword, null).GetConnectionString(DataProviderType.Ado);

                string census2010bloc = ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType.SqlServer, GeocoderConfiguration.ServerConfiguration.LocalServerPath, "Census2010BlockFiles", GeocoderConfiguration.ServerConfiguration.LocalServerUserName, GeocoderConfiguration.ServerConfiguration.LocalServerPassword, null).GetConnectionString(DataProviderType.Ado);
                string census2010state = ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType.SqlServer, GeocoderConfiguration.ServerConfiguration.LocalServerPath, "Census2010StateFiles", GeocoderConfiguration.ServerConfiguration.LocalServerUserName, GeocoderConfiguration.ServerConfiguration.LocalServerPassword, null).GetConnectionString(DataProviderType.Ado);
                string census2010country = ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType.SqlServer, GeocoderConfiguration.ServerConfiguration.LocalServerPath, "Census2010CountryFiles", GeocoderConfiguration.ServerConfiguration.LocalServerUserName, GeocoderConfiguration.ServerConfiguration.LocalServerPassword, null).GetConnectionString(DataProviderType.Ado);

                // Census year picks the intersector: Year2000 uses the 2000 point, state and
                // country strings, Year2010 the 2010 block, state and country strings, Year1990
                // the 1990 point string; any other year leaves it null.
                ICensusPointIntersector censusPointIntersecter = null;
                if (GeocoderConfiguration.CensusConfiguration.CensusYearConfiguration.CensusYear == CensusYear.Year2000)
                {
                    censusPointIntersecter = new Census2000PointIntersector(GeocoderConfiguration.CensusConfiguration.Version, DataProviderType.Ado, DatabaseType.SqlServer, census2000point, census2000state, census2000country);
                }
                else if (GeocoderConfiguration.CensusConfiguration.CensusYearConfiguration.CensusYear == CensusYear.Year2010)
                {
                    censusPointIntersecter = new Census2010PointIntersector(GeocoderConfiguration.CensusConfiguration.Version, DataProviderType.Ado, DatabaseType.SqlServer, census2010bloc, census2010state, census2010country);
                }
                else if (GeocoderConfiguration.CensusConfiguration.CensusYearConfiguration.CensusYear == CensusYear.Year1990)
                {
                    censusPointIntersecter = new Census1990PointIntersector(GeocoderConfiguration.CensusConfiguration.Version, DataProviderType.Ado, DatabaseType.SqlServer, census1990point, census2000state, census2000country);
                }

                
                // Stored on the shared configuration and replaced on every click, so each run uses
                // an intersector for the year configured at click time.
                GeocoderConfiguration.CensusConfiguration.CensusPointIntersector = (CensusPointIntersector)censusPointIntersecter;


                // The mapping sets are the same instances the checkbox handlers and dialogs
                // edited.
                options.GeocoderConfiguration = GeocoderConfiguration;

                options.OutputGeocodeFieldMappings = OutputGeocodeFieldMappings;
                options.OutputCensusFieldMappings = OutputCensusFieldMappings;
                options.OutputBookKeepingFieldMappings = OutputBookKeepingFieldMappings;
                options.OutputReferenceFeatureFieldMappings = OutputReferenceFeatureFieldMappings;
                options.OutputMatchedAddressFieldMappings = OutputMatchedAddressFieldMappings;
                options.OutputParsedAddressFieldMappings = OutputParsedAddressFieldMappings;
                options.OutputInputAddressFieldMappings = OutputInputAddressFieldMappings;


                // Census output follows the mapping's Enabled flag set by its checkbox, while
                // geometry output reads its checkbox directly.
                options.ShouldOutputCensusFields = OutputCensusFieldMappings.Enabled;
                options.ShouldOutputReferenceFeatureGeometry = chkIncludeReferenceFeatureGeometry.Checked;

                // SelectedItem is unboxed to the enum; Load adds None to the list and selects it,
                // so a value is present once Load has run.
                options.ExternalGeocoderType = (ExternalGeocoderType)cboGeocoderType.SelectedItem;

                // The options object reaches DoWork as e.Argument.
                backgroundWorker.RunWorkerAsync(options);

            }
            catch (Exception ex)
            {
                // Any failure while building options is traced with its stack trace, shown, and
                // Geocode is re-enabled.
                string msg = "An exception occurred during geocoding: " + ex.Message + " " + ex.StackTrace;
                TraceSource.TraceEvent(TraceEventType.Error, (int)ExceptionEvents.ExceptionOccurred, msg);
                MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnGeocodeAll.Enabled = true;
            }

        }

        /// <summary>
        /// Runs on the worker thread, logs a start banner, then picks one runner from three
        /// families, sets its output target and file path and calls Run with the event args.
        /// RunWorkerCompleted treats a bool or an Exception in e.Result as the outcome, so those
        /// are the shapes it expects the runner to leave.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                TraceSource.TraceEvent(TraceEventType.Information, (int)ProcessEvents.Completing, "============" + Environment.NewLine + " {0} - batch started" + Environment.NewLine + "============" + Environment.NewLine,
                DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));

                BackgroundWorker bw = (BackgroundWorker)sender;
                BatchNonParsed options = (BatchNonParsed)e.Argument;

                // Case table: no remote server and type None uses the local runner; remote server
                // with None uses SOAP or HTTP by ShouldUseSoapClient; any type other than None
                // goes to the external branch whatever the remote flag says, so remote plus an
                // external type reaches the switch.
                if (!GeocoderConfiguration.ServerConfiguration.ShouldUseRemoteServer && options.ExternalGeocoderType == ExternalGeocoderType.None)
                {
                    NonParsedGeocoderDatabaseRunner runner = new NonParsedGeocoderDatabaseRunner(bw, TraceSource);
                    // Only the local path builds a geocoder from the configuration here; the
                    // remote and external runners receive none from this method.
                    runner.Geocoder = (AbstractGeocoder)GeocoderConfiguration.BuildGeocoder();
                    runner.ShouldOutputToDatabase = rdoOutputToInputDatabase.Checked;
                    runner.ShouldOutputToTextFile = rdoOutputToTextFile.Checked;
                    runner.ShouldKeepOutputTextFileOpen = GeocoderConfiguration.OptimizationConfiguration.ShouldKeepOutputTextFileOpen;
                    runner.OutputTextFilePath = txtOutputFilePath.Text;
                    runner.Run(e);
                }
                else if (options.ExternalGeocoderType == ExternalGeocoderType.None)
                {
                    if (GeocoderConfiguration.ServerConfiguration.ShouldUseSoapClient)
                    {
                        NonParsedRemoteSoapGeocoderDatabaseRunner runner = new NonParsedRemoteSoapGeocoderDatabaseRunner(bw, TraceSource);
                        runner.ShouldOutputToDatabase = rdoOutputToInputDatabase.Checked;
                        runner.ShouldOutputToTextFile = rdoOutputToTextFile.Checked;
                        runner.ShouldKeepOutputTextFileOpen = GeocoderConfiguration.OptimizationConfiguration.ShouldKeepOutputTextFileOpen;
                        runner.OutputTextFilePath = txtOutputFilePath.Text;
                        runner.Run(e);
                    }
                    else
                    {
                        NonParsedRemoteHttpGeocoderDatabaseRunner runner = new NonParsedRemoteHttpGeocoderDatabaseRunner(bw, TraceSource);
                        runner.ShouldOutputToDatabase = rdoOutputToInputDatabase.Checked;
                        runner.ShouldOutputToTextFile = rdoOutputToTextFile.Checked;
                        runner.ShouldKeepOutputTextFileOpen = GeocoderConfiguration.OptimizationConfiguration.ShouldKeepOutputTextFileOpen;
                        runner.OutputTextFilePath = txtOutputFilePath.Text;
                        runner.Run(e);
                    }
                }
                else
                {
                    AbstractGeocoderDatabaseRunner runner = null;

                    // Six external types have runners; any other value throws, and the catch below
                    // reports it.
                    switch (options.ExternalGeocoderType)
                    {
                        case ExternalGeocoderType.GoogleWebService:
                            runner = new GoogleGeocoderDatabaseRunner(bw, TraceSource);
                            break;
                        case ExternalGeocoderType.GoogleSearchApi:
                            runner = new GoogleSearchApiGeocoderDatabaseRunner(bw, TraceSource);
                            break;
                        case ExternalGeocoderType.YahooWebService:
                            runner = new YahooGeocoderDatabaseRunner(bw, TraceSource);
                            break;
                        case ExternalGeocoderType.YahooSearchApi:
                            runner = new YahooSearchApiGeocoderDatabaseRunner(bw, TraceSource);
                            break;
                        case ExternalGeocoderType.Bing:
                            runner = new BingGeocoderDatabaseRunner(bw, TraceSource);
                            break;
                        case ExternalGeocoderType.MapquestSearchApi:
                            runner = new MapquestSearchApiGeocoderDatabaseRunner(bw, TraceSource);
                            break;
                        default:
                            throw new Exception("Unexpected or unimplemented ExternalGeocoderType: " + options.ExternalGeocoderType);
                    }

                    // With the default case throwing, runner is non-null whenever this point is
                    // reached.
                    if (runner != null)
                    {
                        runner.ShouldOutputToDatabase = rdoOutputToInputDatabase.Checked;
                        runner.ShouldOutputToTextFile = rdoOutputToTextFile.Checked;
                        runner.ShouldKeepOutputTextFileOpen = GeocoderConfiguration.OptimizationConfiguration.ShouldKeepOutputTextFileOpen;
                        runner.OutputTextFilePath = txtOutputFilePath.Text;
                        runner.Run(e);
                    }
                }


            }
            catch (Exception ex)
            {
                // After a caught failure this method sets no result, so unless the runner already
                // did, RunWorkerCompleted sees a null Result, shows no outcome box and just resets
                // the buttons.
                string msg = "An exception occurred during geocoding: " + ex.Message + " " + ex.StackTrace;
                TraceSource.TraceEvent(TraceEventType.Error, (int)ExceptionEvents.ExceptionOccurred, msg);

                MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Runs on the UI thread for each report: logs error states, formats progress text, shows
        /// the best match in the output window and moves the progress bar.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.UserState != null)
                {
                    // UserState is cast without a type check, so every report with a UserState
                    // must carry a PercentCompletableProgressState.
                    PercentCompletableProgressState progressState = (PercentCompletableProgressState)e.UserState;
                    if (progressState.Error)
                    {
                        string message = progressState.Message;
                        // Error states are logged at Information level under the Completing event
                        // id; they do not stop the run from this handler.
                        TraceSource.TraceEvent(TraceEventType.Information, (int)ProcessEvents.Completing, message);

                    }

                    // Example: PercentCompleted 12.3456, Completed 1234 and Total 10000 give
                    // "12.35% (1234/10000)" in txtCompleted.
                    string percent = Math.Round(progressState.PercentCompleted, 2).ToString();

                    string progressText = "";
                    progressText += percent;
                    progressText += "%";
                    progressText += " ";
                    progressText += "(";
                    progressText += progressState.Completed.ToString();
                    progressText += "/";
                    progressText += progressState.Total;
                    progressText += ")";

                    txtCompleted.Text = progressText;
                    txtRemaining.Text = progressState.RemainingTimeString;

                    // The remaining-time string is appended with no separator, so the status label
                    // shows the count text and the time run together.
                    progressText += progressState.RemainingTimeString;


                    Geocode geocode = null;
                    GeocodeResultSet grs = null;



                    // Data is treated as an object array whose first element is the
                    // GeocodeResultSet; the best match is chosen with the current configuration.
                    if ((object[])progressState.Data != null)
                    {
                        grs = (GeocodeResultSet)((object[])progressState.Data)[0];
                        if (grs != null)
                        {
                            geocode = grs.GetBestMatch(GeocoderConfiguration);

                        }

                    }




                    // When Data is null, geocode and grs stay null and are still passed to
                    // AddGeocode if the window is visible.
                    if (!FrmGeocodeOutput.IsHidden)
                    {
                        FrmGeocodeOutput.AddGeocode(geocode, grs);
                    }

                    ToolStripStatusLabel.Text = progressText;

                }
                // Updated even when UserState is null, so a bare ReportProgress still moves the
                // bar.
                ToolStripProgressBar.Value = e.ProgressPercentage;
            }
            catch (Exception ex)
            {

                // Exceptions here are only traced, so a failed report does not end the handler's
                // caller with an error.
                string msg = "An exception occurred reporting the progress: " + ex.Message + " " + ex.StackTrace;
                TraceSource.TraceEvent(TraceEventType.Error, (int)ExceptionEvents.ExceptionOccurred, msg);
            }
        }

        /// <summary>
        /// Shows an outcome message for completed runs, logs the end banner for boolean results,
        /// then resets the Geocode and Cancel buttons.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(
                                                            object sender,
                                                            RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Cancelled is tested before Result because reading Result of a cancelled run
                // throws InvalidOperationException; a cancelled run gets no message box.
                if (e != null
                   && !e.Cancelled
                   && e.Result != null)
                {
                    // An exact type test: true shows a success box, false a warning box; any
                    // result that is neither bool nor Exception gets no box.
                    if (e.Result.GetType() == typeof(bool))
                    {
                        TraceSource.TraceEvent(TraceEventType.Information, (int)ProcessEvents.Completing, "============" + Environment.NewLine + " {0} - batch completed" + Environment.NewLine + "============" + Environment.NewLine,
                            DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));

                        bool result = (bool)e.Result;
                        if (result)
                        {
                            MessageBox.Show(this, "The geocoding process has completed successfully", "Process Completed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(this, "The geocoding process has completed unsuccessfully", "Process Completed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else if (e.Result is Exception)
                    {
                        Exception ex = (Exception)e.Result;
                        string msg = "An exception occurred running geocode process: " + ex.Message + " " + ex.StackTrace;
                        TraceSource.TraceEvent(TraceEventType.Error, (int)ExceptionEvents.ExceptionOccurred, msg);
                        MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // Reached for success, failure, cancel and null results alike, so Geocode is
                // usable again after any run that ends without this handler throwing.
                EnableGeocodeButton();
                btnCancel.Enabled = false;
            }
            catch (Exception ex)
            {
                string msg = "An exception occurred reporting the progress completed: " + ex.Message + " " + ex.StackTrace;
                TraceSource.TraceEvent(TraceEventType.Error, (int)ExceptionEvents.ExceptionOccurred, msg);
                MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds one mapping set per output group from its field catalog; parsed and matched share
        /// a catalog but get separate instances, so enabling one does not enable the other.
        /// </summary>
        private void SetupOutputFieldMappings()
        {
            OutputGeocodeFieldMappings = new OutputDatabaseFieldMappings(OutputGeocodeFields.GetOutputFields());
            OutputParsedAddressFieldMappings = new OutputDatabaseFieldMappings(OutputAddressFields.GetOutputFields());
            OutputInputAddressFieldMappings = new OutputDatabaseFieldMappings(OutputNonParsedAddressFields.GetOutputFields());
            OutputMatchedAddressFieldMappings = new OutputDatabaseFieldMappings(OutputAddressFields.GetOutputFields());
            OutputReferenceFeatureFieldMappings = new OutputDatabaseFieldMappings(OutputReferenceFeatureFields.GetOutputFields());
            OutputCensusFieldMappings = new OutputDatabaseFieldMappings(OutputCensusFields.GetOutputFields());
            OutputBookKeepingFieldMappings = new OutputDatabaseFieldMappings(OutputBookKeepingFields.GetOutputFields());
        }

        /// <summary>
        /// Each call makes a new schema manager from the current configuration, so a dialog opened
        /// after a table change targets the new table's database.
        /// </summary>
        public void SetInputDatabaseSchemaManager()
        {
            SchemaManagerInputDatabase = null;
            SchemaManagerInputDatabase = SchemaManagerFactory.GetSchemaManager(DatabaseInputConfiguration.PathToDatabaseDLLs, DatabaseInputConfiguration.DataProviderType, DatabaseInputConfiguration.DatabaseConnectionString);
        }

        public void DisableGeocodeButton()
        {
            btnGeocodeAll.Enabled = false;
        }
        public void EnableGeocodeButton()
        {
            btnGeocodeAll.Enabled = true;
        }

        /// <summary>
        /// Geocode Fields is enabled for every provider; the other seven output checkboxes are
        /// enabled only when the provider is not Ole, so with Ole only Geocode Fields can be
        /// chosen.
        /// </summary>
        public void EnableOutputFieldCheckBoxes()
        {
            chkIncludeOutputGeocodeFields.Enabled = true;

            if (DatabaseInputConfiguration.DataProviderType != DataProviderType.Ole)
            {
                chkIncludeCensusValuesFields.Enabled = true;
                chkIncludeInputAddressFields.Enabled = true;
                chkIncludeParsedAddressFields.Enabled = true;
                chkIncludeMatchedAddressFields.Enabled = true;
                chkIncludeReferenceFeatureFields.Enabled = true;
                chkIncludeReferenceFeatureGeometry.Enabled = true;
                chkIncludeBookKeepingFields.Enabled = true;
            }
            else
            {
                chkIncludeCensusValuesFields.Enabled = false;
                chkIncludeInputAddressFields.Enabled = false;
                chkIncludeParsedAddressFields.Enabled = false;
                chkIncludeMatchedAddressFields.Enabled = false;
                chkIncludeReferenceFeatureFields.Enabled = false;
                chkIncludeReferenceFeatureGeometry.Enabled = false;
                chkIncludeBookKeepingFields.Enabled = false;
            }


        }

        #endregion

        #region Events
        /// <summary>
        /// Geocode Fields handler and the one checkbox handler that enables the Geocode button: for
        /// text-file output it enables it at once; for database output it opens the mapping dialog
        /// and enables it after the dialog closes. Unchecking only clears the mapping's Enabled
        /// flag.
        /// </summary>
        private void chkIncludeOutputGeocodeFields_CheckedChanged(object sender, EventArgs e)
        {
            OutputGeocodeFieldMappings.Enabled = chkIncludeOutputGeocodeFields.Checked;
            if (chkIncludeOutputGeocodeFields.Checked)
            {
                if (rdoOutputToTextFile.Checked)
                {
                    EnableGeocodeButton();
                }
                else
                {
                    SetInputDatabaseSchemaManager();

                    // Guards against the factory returning null; in that case no dialog opens and
                    // Geocode stays disabled.
                    if (SchemaManagerInputDatabase != null)
                    {
                        FrmOutputGeocodeFieldsPanel.OutputFieldMappings = OutputGeocodeFieldMappings;
                        FrmOutputGeocodeFieldsPanel.SchemaManager = SchemaManagerInputDatabase;
                        FrmOutputGeocodeFieldsPanel.TableName = DatabaseInputConfiguration.Table;

                        // ShowDialog blocks until the dialog closes; Geocode is enabled afterwards
                        // regardless of how it was closed.
                        FrmOutputGeocodeFieldsPanel.ShowDialog(this);
                        EnableGeocodeButton();
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the other group handlers: Enabled follows the box, text-file output
        /// needs no column mapping and returns early, and database output opens the group's dialog.
        /// </summary>
        private void chkIncludeParsedAddressFields_CheckedChanged(object sender, EventArgs e)
        {
            OutputParsedAddressFieldMappings.Enabled = chkIncludeParsedAddressFields.Checked;

            if (chkIncludeParsedAddressFields.Checked)
            {
                if (rdoOutputToTextFile.Checked)
                {
                    return;
                }
                SetInputDatabaseSchemaManager();

                if (SchemaManagerInputDatabase != null)
                {
                    FrmOutputParsedAddressFieldsPanel.OutputFieldMappings = OutputParsedAddressFieldMappings;
                    FrmOutputParsedAddressFieldsPanel.SchemaManager = SchemaManagerInputDatabase;
                    FrmOutputParsedAddressFieldsPanel.TableName = DatabaseInputConfiguration.Table;

                    FrmOutputParsedAddressFieldsPanel.ShowDialog(this);
                }
            }
        }

        private void chkIncludeInputAddressFields_CheckedChanged(object sender, EventArgs e)
        {
            OutputInputAddressFieldMappings.Enabled = chkIncludeInputAddressFields.Checked;

            if (chkIncludeInputAddressFields.Checked)
            {
                if (rdoOutputToTextFile.Checked)
                {
                    return;
                }
                SetInputDatabaseSchemaManager();

                if (SchemaManagerInputDatabase != null)
                {
                    FrmOutputInputAddressFieldsPanel.OutputFieldMappings = OutputInputAddressFieldMappings;
                    FrmOutputInputAddressFieldsPanel.SchemaManager = SchemaManagerInputDatabase;
                    FrmOutputInputAddressFieldsPanel.TableName = DatabaseInputConfiguration.Table;

                    FrmOutputInputAddressFieldsPanel.ShowDialog(this);
                }
            }
        }

        private void chkIncludeMatchedAddressFields_CheckedChanged(object sender, EventArgs e)
        {
            OutputMatchedAddressFieldMappings.Enabled = chkIncludeMatchedAddressFields.Checked;

            if (chkIncludeMatchedAddressFields.Checked)
            {
                if (rdoOutputToTextFile.Checked)
                {
                    return;
                }
                SetInputDatabaseSchemaManager();

                if (SchemaManagerInputDatabase != null)
                {
                    FrmOutputMatchedAddressFieldsPanel.OutputFieldMappings = OutputMatchedAddressFieldMappings;
                    FrmOutputMatchedAddressFieldsPanel.SchemaManager = SchemaManagerInputDatabase;
                    FrmOutputMatchedAddressFieldsPanel.TableName = DatabaseInputConfiguration.Table;

                    // Show, not ShowDialog, so this dialog is modeless and the handler returns
                    // while it is still open.
                    FrmOutputMatchedAddressFieldsPanel.Show(this);
                }
            }
        }

        private void chkIncludeReferenceFeatureFields_CheckedChanged(object sender, EventArgs e)
        {
            OutputReferenceFeatureFieldMappings.Enabled = chkIncludeReferenceFeatureFields.Checked;

            if (chkIncludeReferenceFeatureFields.Checked)
            {
                if (rdoOutputToTextFile.Checked)
                {
                    return;
                }
                SetInputDatabaseSchemaManager();

                if (SchemaManagerInputDatabase != null)
                {
                    FrmOutputReferenceFeatureFieldsPanel.OutputFieldMappings = OutputReferenceFeatureFieldMappings;
                    FrmOutputReferenceFeatureFieldsPanel.SchemaManager = SchemaManagerInputDatabase;
                    FrmOutputReferenceFeatureFieldsPanel.TableName = DatabaseInputConfiguration.Table;

                    FrmOutputReferenceFeatureFieldsPanel.ShowDialog(this);
                }

            }
        }




        private void chkIncludeCensusValuesFields_CheckedChanged(object sender, EventArgs e)
        {
            OutputCensusFieldMappings.Enabled = chkIncludeCensusValuesFields.Checked;

            if (chkIncludeCensusValuesFields.Checked)
            {
                if (rdoOutputToTextFile.Checked)
                {
                    return;
                }
                SetInputDatabaseSchemaManager();

                if (SchemaManagerInputDatabase != null)
                {
                    FrmOutputCensusFieldsPanel.OutputFieldMappings = OutputCensusFieldMappings;
                    FrmOutputCensusFieldsPanel.SchemaManager = SchemaManagerInputDatabase;
                    FrmOutputCensusFieldsPanel.TableName = DatabaseInputConfiguration.Table;

                    FrmOutputCensusFieldsPanel.ShowDialog(this);
                }

            }
        }

        private void chkIncludeBookKeepingFields_CheckedChanged(object sender, EventArgs e)
        {
            OutputBookKeepingFieldMappings.Enabled = chkIncludeBookKeepingFields.Checked;

            if (chkIncludeBookKeepingFields.Checked)
            {
                if (rdoOutputToTextFile.Checked)
                {
                    return;
                }
                SetInputDatabaseSchemaManager();

                if (SchemaManagerInputDatabase != null)
                {
                    FrmOutputBookKeepingFieldsPanel.OutputFieldMappings = OutputBookKeepingFieldMappings;
                    FrmOutputBookKeepingFieldsPanel.SchemaManager = SchemaManagerInputDatabase;
                    FrmOutputBookKeepingFieldsPanel.TableName = DatabaseInputConfiguration.Table;

                    FrmOutputBookKeepingFieldsPanel.ShowDialog(this);
                }

            }


        }

        /// <summary>
        /// IsHidden is cleared before Show so ProgressChanged starts adding geocodes to the window.
        /// </summary>
        private void ShowOutputGeocodeWindow()
        {
            FrmGeocodeOutput.IsHidden = false;
            FrmGeocodeOutput.Show();
        }

        /// <summary>
        /// Fills the geocoder type list: with a remote server, or with any of the local user name,
        /// password or server path empty, only None is offered; otherwise the full enum list.
        /// </summary>
        private void FrmGeocodeBatchNonParsedPanel_Load(object sender, EventArgs e)
        {
            try
            {
                if (GeocoderConfiguration.ServerConfiguration.ShouldUseRemoteServer)
                {
                    cboGeocoderType.Items.Add(ExternalGeocoderType.None);
                    cboGeocoderType.SelectedItem = ExternalGeocoderType.None;
                }
                else
                {
                    // The same three local server values feed the census connection strings built
                    // in the Geocode click.
                    if (String.IsNullOrEmpty(GeocoderConfiguration.ServerConfiguration.LocalServerUserName) || String.IsNullOrEmpty(GeocoderConfiguration.ServerConfiguration.LocalServerPassword) || String.IsNullOrEmpty(GeocoderConfiguration.ServerConfiguration.LocalServerPath))
                    {
                        cboGeocoderType.Items.Add(ExternalGeocoderType.None);
                        cboGeocoderType.SelectedItem = ExternalGeocoderType.None;
                    }
                    else
                    {
                        // Every ExternalGeocoderType value is listed once, None included: an
                        // alias shares its service's value, which Enum.GetValues returns once a
                        // name. SelectedItem is set after DataSource so that None starts out
                        // selected.
                        cboGeocoderType.DataSource = Enum.GetValues(typeof(ExternalGeocoderType)).Cast<ExternalGeocoderType>().Distinct().ToList();
                        cboGeocoderType.SelectedItem = ExternalGeocoderType.None;
                    }
                }
            }
            catch (Exception ex)
            {
                // Load errors are shown to the user but not traced.
                string msg = "An error occurred in FrmGeocodeBatchNonParsedPanel_Load: " + ex.Message;
                MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Asks for a CSV save path; on a non-empty choice it replaces any existing file with a new
        /// empty text file and puts the path in the box. Cancelling the browser leaves the box
        /// unchanged.
        /// </summary>
        private void btnChooseOutputFile_Click(object sender, EventArgs e)
        {
            try
            {
                string searchPath = "";

                string outputTextFile = FileBrowserUtils.BrowseAndSelectSaveFile(FileBrowserUtils.TYPE_CSV, "Select output file", searchPath, true);
                if (!StringUtils.IsEmpty(outputTextFile))
                {
                    // The existing file is deleted when chosen, not when the batch runs, so
                    // picking a path clears that file even if no run follows.
                    if (File.Exists(outputTextFile))
                    {
                        FileUtils.DeleteFile(outputTextFile);
                    }
                    FileUtils.CreateTextFile(outputTextFile);
                    txtOutputFilePath.Text = outputTextFile;
                }

            }
            catch (Exception ex)
            {
                string message = "Error btnChooseOutputFile_Click: " + ex.Message;
                MessageBox.Show(this, message, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        #endregion

        /// <summary>
        /// All eight drop-down handlers make this same call, so list sizing for every combo on the
        /// form is decided in ComboBoxUtils.SetComboScrollWidth.
        /// </summary>
        private void cboInputFieldId_DropDown(object sender, EventArgs e)
        {
            ComboBoxUtils.SetComboScrollWidth(sender);
        }

        private void cboInputFieldAddress_DropDown(object sender, EventArgs e)
        {
            ComboBoxUtils.SetComboScrollWidth(sender);
        }

        private void cboInputFieldCity_DropDown(object sender, EventArgs e)
        {
            ComboBoxUtils.SetComboScrollWidth(sender);
        }

        private void cboInputFieldState_DropDown(object sender, EventArgs e)
        {
            ComboBoxUtils.SetComboScrollWidth(sender);
        }

        private void cboInputFieldZip_DropDown(object sender, EventArgs e)
        {
            ComboBoxUtils.SetComboScrollWidth(sender);
        }

        private void cboInputFieldOther_DropDown(object sender, EventArgs e)
        {
            ComboBoxUtils.SetComboScrollWidth(sender);
        }



        private void cboInputFieldFilterField_DropDown(object sender, EventArgs e)
        {
            ComboBoxUtils.SetComboScrollWidth(sender);
        }

        private void cboGeocoderType_DropDown(object sender, EventArgs e)
        {
            ComboBoxUtils.SetComboScrollWidth(sender);
        }
    }
}
