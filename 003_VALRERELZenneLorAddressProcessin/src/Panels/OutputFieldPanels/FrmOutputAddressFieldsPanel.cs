/*
 * Lets the user map address output fields to columns of one database table. On load, every combo
 * box is filled with the table's column names from SchemaManager, and then each box is bound to
 * one named field mapping, so the user's choice is written straight into OutputFieldMappings. The
 * Auto Generate button adds one column per field mapping to the table, refreshes the lists and
 * selects the new columns. SchemaManager, TableName and OutputFieldMappings must be set before the
 * form loads. Closing by the user only hides the form, so its bindings are kept for the next
 * showing.
 */
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.FieldMappings;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Panels.OutputFieldPanels
{
    public partial class FrmOutputAddressFieldsPanel : Form
    {

        /// <summary>
        /// Supplies the column list and creates columns; it must be set before Load, or
        /// SetAllComboBoxItems shows an error and leaves the lists empty.
        /// </summary>
        public ISchemaManager SchemaManager
        {
            get;
            set;
        }


        /// <summary>
        /// Table whose columns fill the combo boxes and receive generated columns.
        /// </summary>
        public string TableName
        {
            get;
            set;
        }

        #region OutputFieldMappings
        /// <summary>
        /// Source of every binding on this form; BindToConfiguration looks fields up in it by name.
        /// </summary>
        public OutputDatabaseFieldMappings OutputFieldMappings { get; set; }
        #endregion


        /// <summary>
        /// Second part of every generated or default column name, placed after the text in the
        /// prefix box and before the field name.
        /// </summary>
        public string Prefix
        {
            get;
            set;
        }


        /// <summary>
        /// Only used to build the window title on Load.
        /// </summary>
        public string FormName
        {
            get;
            set;
        }


        /// <summary>
        /// Set after all bindings are added, so a later call to BindToConfiguration does nothing;
        /// WinForms throws if a second binding targets the same control property.
        /// </summary>
        public bool IsDataBound
        {
            get;
            set;
        }


        /// <summary>
        /// Leaves OutputFieldMappings and Prefix unset, so the caller must assign them before the
        /// form is shown.
        /// </summary>
        public FrmOutputAddressFieldsPanel()
        {
            InitializeComponent();
        }

        public FrmOutputAddressFieldsPanel(OutputDatabaseFieldMappings outputFieldMappings, string prefix)
        {
            OutputFieldMappings = outputFieldMappings;
            Prefix = prefix;

            InitializeComponent();
        }

        /// <summary>
        /// Binds the include box and each address field's combo box to its mapping. If any step
        /// throws, the error is shown and IsDataBound stays false.
        /// </summary>
        public void BindToConfiguration()
        {
            try
            {
                if (!IsDataBound)
                {


                    // OnPropertyChanged pushes every click into the mapping's Enabled flag at
                    // once, without waiting for validation.
                    chkInclude.DataBindings.Add("Checked", OutputFieldMappings, "Enabled", true, DataSourceUpdateMode.OnPropertyChanged);

                    // Each string must name a mapping known to GetFieldMapping. The combo box
                    // field names can differ in case, for example cboCountySubRegion is bound to
                    // "CountySubregion".
                    BindComboBox(cboNumber, OutputFieldMappings.GetFieldMapping("Number"));
                    BindComboBox(cboNumberFractional, OutputFieldMappings.GetFieldMapping("NumberFractional"));
                    BindComboBox(cboPreDirectional, OutputFieldMappings.GetFieldMapping("PreDirectional"));
                    BindComboBox(cboPreQualifier, OutputFieldMappings.GetFieldMapping("PreQualifier"));

                    BindComboBox(cboPreType, OutputFieldMappings.GetFieldMapping("PreType"));
                    BindComboBox(cboPreArticle, OutputFieldMappings.GetFieldMapping("PreArticle"));

                    BindComboBox(cboName, OutputFieldMappings.GetFieldMapping("Name"));


                    BindComboBox(cboPostArticle, OutputFieldMappings.GetFieldMapping("PostArticle"));

                    BindComboBox(cboPostQualifier, OutputFieldMappings.GetFieldMapping("PostQualifier"));
                    BindComboBox(cboSuffix, OutputFieldMappings.GetFieldMapping("Suffix"));
                    BindComboBox(cboPostDirectional, OutputFieldMappings.GetFieldMapping("PostDirectional"));
                    BindComboBox(cboSuiteType, OutputFieldMappings.GetFieldMapping("SuiteType"));
                    BindComboBox(cboSuiteNumber, OutputFieldMappings.GetFieldMapping("SuiteNumber"));
                    BindComboBox(cboCity, OutputFieldMappings.GetFieldMapping("City"));
                    BindComboBox(cboConsolidatedCity, OutputFieldMappings.GetFieldMapping("ConsolidatedCity"));
                    BindComboBox(cboMinorCivilDivision, OutputFieldMappings.GetFieldMapping("MinorCivilDivision"));
                    BindComboBox(cboCountySubRegion, OutputFieldMappings.GetFieldMapping("CountySubregion"));
                    BindComboBox(cboCounty, OutputFieldMappings.GetFieldMapping("County"));
                    BindComboBox(cboState, OutputFieldMappings.GetFieldMapping("State"));
                    BindComboBox(cboZip, OutputFieldMappings.GetFieldMapping("Zip"));
                    BindComboBox(cboZipPlus1, OutputFieldMappings.GetFieldMapping("ZipPlus1"));
                    BindComboBox(cboZipPlus2, OutputFieldMappings.GetFieldMapping("ZipPlus2"));
                    BindComboBox(cboZipPlus3, OutputFieldMappings.GetFieldMapping("ZipPlus3"));
                    BindComboBox(cboZipPlus4, OutputFieldMappings.GetFieldMapping("ZipPlus4"));
                    BindComboBox(cboZipPlus5, OutputFieldMappings.GetFieldMapping("ZipPlus5"));
                    BindComboBox(cboPoBoxType, OutputFieldMappings.GetFieldMapping("PostOfficeBoxType"));
                    BindComboBox(cboPoBoxNumber, OutputFieldMappings.GetFieldMapping("PostOfficeBoxNumber"));

                    IsDataBound = true;
                }
            }
            catch (Exception e)
            {
                string msg = "Error binding to configuration:";
                msg += Environment.NewLine;
                msg += e.Message;

                MessageBox.Show(this, msg, "Exception Occurred", System.Windows.Forms.MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            }

        }


        /// <summary>
        /// Replaces the items of each combo box with the table's current column names. Only direct
        /// children of the form are visited, and only controls whose exact type is ComboBox.
        /// </summary>
        public void SetAllComboBoxItems()
        {
            try
            {
                // get a list of column names from the table manager
                string[] columnNames = SchemaManager.GetColumnNames(TableName);

                foreach (Control c in this.Controls)
                {
                    if (c.GetType() == typeof(ComboBox))
                    {
                        SetComboBoxItems((ComboBox)c, columnNames);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(this, "Exception occurred: " + e.Message, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The old items are cleared first, so calling this again does not create duplicate
        /// entries.
        /// </summary>
        public void SetComboBoxItems(ComboBox cbo, string[] items)
        {
            cbo.Items.Clear();
            cbo.Items.AddRange(items);
        }


        /// <summary>
        /// Adds the binding before making the default selection. That way the selected text flows
        /// back into the mapping's Value, so a matching column becomes the stored choice without
        /// user input. The data source must be a FieldMapping or the cast throws.
        /// </summary>
        public void BindComboBox(ComboBox cbo, Object dataSource)
        {
            cbo.DataBindings.Add("Text", dataSource, "Value", true, DataSourceUpdateMode.OnPropertyChanged);
            // Example: with "Out" in the prefix box, Prefix "Addr_" and DefaultValue "City", this
            // looks for a column named "OutAddr_City".
            SetSelectedComboBoxItem(cbo, txtPrefix.Text + Prefix + ((FieldMapping)dataSource).DefaultValue);
        }

        /// <summary>
        /// Selects the first item that equals value, ignoring case. If nothing matches, the current
        /// selection and text stay as they are.
        /// </summary>
        public void SetSelectedComboBoxItem(ComboBox cbo, string value)
        {
            foreach (string item in cbo.Items)
            {
                if (string.Compare(item, value, true) == 0)
                {
                    cbo.SelectedItem = item;
                    break;
                }
            }
        }



        /// <summary>
        /// Adds a column for every field mapping to the table, then points each combo box at its
        /// new column.
        /// </summary>
        private void btnGenerate_Click(object sender, EventArgs e)
        {
            try
            {
                // These four lists run in parallel: index i of each list describes the same field
                // mapping, and AddColumnsToTable receives them in that shape.
                List<string> names = new List<string>();
                List<int> maxLengths = new List<int>();
                List<int> precisions = new List<int>();
                List<VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseSuperDataType> types = new List<VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseSuperDataType>();

                foreach (DatabaseFieldMapping dfm in OutputFieldMappings.FieldMappings)
                {
                    // The name is built the same way BindComboBox builds default names, so the
                    // generated columns match the names selected below.
                    names.Add(txtPrefix.Text + Prefix + dfm.Name);
                    maxLengths.Add(dfm.MaxLength);
                    precisions.Add(dfm.Precision);
                    types.Add(dfm.Type);
                }

                // The lists are built either way, but columns are added only when the mapping set
                // is marked as included.
                if (chkInclude.Checked)
                {
                    SchemaManager.AddColumnsToTable(TableName, names, types, maxLengths, precisions, true);

                    // The lists must be reloaded after the columns are added, or the new names
                    // would not be found by the selections that follow.
                    SetAllComboBoxItems();

                    // Field names are typed out here rather than taken from DefaultValue. A column
                    // is selected only if its name matches one of these strings, ignoring case.
                    SetSelectedComboBoxItem(cboNumber, txtPrefix.Text + Prefix + "Number");
                    SetSelectedComboBoxItem(cboNumberFractional, txtPrefix.Text + Prefix + "NumberFractional");
                    SetSelectedComboBoxItem(cboPreDirectional, txtPrefix.Text + Prefix + "PreDirectional");
                    SetSelectedComboBoxItem(cboPreQualifier, txtPrefix.Text + Prefix + "PreQualifier");
                    SetSelectedComboBoxItem(cboPreType, txtPrefix.Text + Prefix + "PreType");
                    SetSelectedComboBoxItem(cboPreArticle, txtPrefix.Text + Prefix + "PreArticle");

                    SetSelectedComboBoxItem(cboName, txtPrefix.Text + Prefix + "Name");

                    SetSelectedComboBoxItem(cboPostArticle, txtPrefix.Text + Prefix + "PostArticle");
                    SetSelectedComboBoxItem(cboPostQualifier, txtPrefix.Text + Prefix + "PostQualifier");
                    SetSelectedComboBoxItem(cboSuffix, txtPrefix.Text + Prefix + "Suffix");
                    SetSelectedComboBoxItem(cboPostDirectional, txtPrefix.Text + Prefix + "PostDirectional");
                    SetSelectedComboBoxItem(cboSuiteType, txtPrefix.Text + Prefix + "SuiteType");
                    SetSelectedComboBoxItem(cboSuiteNumber, txtPrefix.Text + Prefix + "SuiteNumber");
                    SetSelectedComboBoxItem(cboCity, txtPrefix.Text + Prefix + "City");
                    SetSelectedComboBoxItem(cboConsolidatedCity, txtPrefix.Text + Prefix + "ConsolidatedCity");
                    SetSelectedComboBoxItem(cboMinorCivilDivision, txtPrefix.Text + Prefix + "MinorCivilDivision");
                    SetSelectedComboBoxItem(cboCountySubRegion, txtPrefix.Text + Prefix + "CountySubregion");
                    SetSelectedComboBoxItem(cboCounty, txtPrefix.Text + Prefix + "County");
                    SetSelectedComboBoxItem(cboState, txtPrefix.Text + Prefix + "State");
                    SetSelectedComboBoxItem(cboZip, txtPrefix.Text + Prefix + "Zip");
                    SetSelectedComboBoxItem(cboZipPlus1, txtPrefix.Text + Prefix + "ZipPlus1");
                    SetSelectedComboBoxItem(cboZipPlus2, txtPrefix.Text + Prefix + "ZipPlus2");
                    SetSelectedComboBoxItem(cboZipPlus3, txtPrefix.Text + Prefix + "ZipPlus3");
                    SetSelectedComboBoxItem(cboZipPlus4, txtPrefix.Text + Prefix + "ZipPlus4");
                    SetSelectedComboBoxItem(cboZipPlus5, txtPrefix.Text + Prefix + "ZipPlus5");
                    SetSelectedComboBoxItem(cboPoBoxType, txtPrefix.Text + Prefix + "PostOfficeBoxType");
                    SetSelectedComboBoxItem(cboPoBoxNumber, txtPrefix.Text + Prefix + "PostOfficeBoxNumber");

                }
            }
            catch (Exception ex)
            {
                string msg = "Error creating fields:";
                msg += Environment.NewLine;
                msg += ex.Message;

                MessageBox.Show(this, msg, "Exception Occurred", System.Windows.Forms.MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            }
        }

        /// <summary>
        /// Items must be loaded before binding, because BindToConfiguration selects defaults from
        /// the existing items and finds nothing in an empty list.
        /// </summary>
        private void FrmOutputAddressFieldsPanel_Load(object sender, EventArgs e)
        {
            SetAllComboBoxItems();
            BindToConfiguration();
            this.Text = FormName + " Output Fields";
        }

        /// <summary>
        /// A close started by the user is cancelled and the form is hidden, so the same instance
        /// can be shown again. Other close reasons, such as application exit, proceed normally.
        /// </summary>
        private void FrmOutputAddressFieldsPanel_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

    }


}
