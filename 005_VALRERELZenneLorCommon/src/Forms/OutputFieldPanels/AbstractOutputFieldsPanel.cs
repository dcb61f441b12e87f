using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.Common.Forms.OutputFieldPanels
{
    /// <summary>
    /// Dialog that maps each field of one output group to a column of TableName: one row (the
    /// field's name and a list of the table's columns) a field of the group, built from the
    /// mappings it is given. SchemaManager, TableName and FormName must be set before the form is
    /// first shown, because Load reads them. A user's close only hides it, so the same instance
    /// and its bindings serve the next Show.
    /// </summary>
    public abstract class AbstractOutputFieldsPanel : Form
    {
        #region Properties

        public ISchemaManager SchemaManager { get; set; }
        public string TableName { get; set; }
        public OutputDatabaseFieldMappings OutputFieldMappings { get; set; }
        public string Prefix { get; set; }
        public string FormName { get; set; }
        public bool IsDataBound { get; set; }

        #endregion

        private CheckBox chkInclude;
        private TextBox txtPrefix;
        private Dictionary<ComboBox, DatabaseFieldMapping> comboBoxes = new Dictionary<ComboBox, DatabaseFieldMapping>();

        #region Constructors

        protected AbstractOutputFieldsPanel(OutputDatabaseFieldMappings outputFieldMappings, string prefix)
        {
            OutputFieldMappings = outputFieldMappings;
            Prefix = prefix;
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Binds once per instance: a second binding to the same control property throws.
        /// </summary>
        public void BindToConfiguration()
        {
            try
            {
                if (!IsDataBound)
                {
                    chkInclude.DataBindings.Add("Checked", OutputFieldMappings, "Enabled", true, DataSourceUpdateMode.OnPropertyChanged);
                    foreach (KeyValuePair<ComboBox, DatabaseFieldMapping> pair in comboBoxes)
                    {
                        pair.Key.DataBindings.Add("Text", pair.Value, "Value", true, DataSourceUpdateMode.OnPropertyChanged);
                        SetSelectedComboBoxItem(pair.Key, txtPrefix.Text + Prefix + (pair.Value.DefaultValue ?? pair.Value.Name));
                    }
                    IsDataBound = true;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, "Error binding to configuration:" + Environment.NewLine + exc.Message, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills every field's list with the table's column names.
        /// </summary>
        public void SetAllComboBoxItems()
        {
            try
            {
                string[] columnNames = SchemaManager.GetColumnNames(TableName);
                foreach (ComboBox cbo in comboBoxes.Keys)
                {
                    cbo.Items.Clear();
                    cbo.Items.AddRange(columnNames);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, "Error getting fields:" + Environment.NewLine + exc.Message, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Selects the first item equal to value, case ignored; with no match the box is left as
        /// it is.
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

        #endregion

        #region Event handlers

        /// <summary>
        /// Adds a column for every field of the group (named prefix box, then Prefix, then the
        /// field's name) to the table, then picks them.
        /// </summary>
        private void btnGenerate_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> names = new List<string>();
                List<DatabaseSuperDataType> types = new List<DatabaseSuperDataType>();
                List<int> maxLengths = new List<int>();
                List<int> precisions = new List<int>();
                foreach (DatabaseFieldMapping fieldMapping in OutputFieldMappings.FieldMappings)
                {
                    names.Add(txtPrefix.Text + Prefix + fieldMapping.Name);
                    types.Add(fieldMapping.Type);
                    maxLengths.Add(fieldMapping.MaxLength);
                    precisions.Add(fieldMapping.Precision);
                }
                SchemaManager.AddColumnsToTable(TableName, names, types, maxLengths, precisions, true);
                SetAllComboBoxItems();
                SetSelectedColumns();
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, "Error creating fields:" + Environment.NewLine + exc.Message, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAutoSelect_Click(object sender, EventArgs e)
        {
            SetSelectedColumns();
        }

        private void SetSelectedColumns()
        {
            if (chkInclude.Checked)
            {
                foreach (KeyValuePair<ComboBox, DatabaseFieldMapping> pair in comboBoxes)
                {
                    SetSelectedComboBoxItem(pair.Key, txtPrefix.Text + Prefix + pair.Value.Name);
                }
            }
        }

        /// <summary>
        /// Items are filled before binding, so that binding can pick each field's default column.
        /// </summary>
        private void OutputFieldsPanel_Load(object sender, EventArgs e)
        {
            SetAllComboBoxItems();
            BindToConfiguration();
            Text = FormName + " Output Fields";
        }

        private void OutputFieldsPanel_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        #endregion

        private void InitializeComponent()
        {
            chkInclude = new CheckBox { Text = "Include", Location = new Point(10, 10), AutoSize = true };
            Label lblPrefix = new Label { Text = "Prefix", Location = new Point(100, 13), AutoSize = true };
            txtPrefix = new TextBox { Location = new Point(150, 10), Width = 80 };
            Button btnGenerate = new Button { Name = "btnGenerate", Text = "Generate", Location = new Point(240, 8), Width = 90 };
            Button btnAutoSelect = new Button { Name = "btnAutoSelect", Text = "Auto Select", Location = new Point(340, 8), Width = 90 };
            btnGenerate.Click += btnGenerate_Click;
            btnAutoSelect.Click += btnAutoSelect_Click;

            Panel panelFields = new Panel { Location = new Point(0, 40), Size = new Size(450, 420), AutoScroll = true, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            int y = 5;
            foreach (DatabaseFieldMapping fieldMapping in OutputFieldMappings.FieldMappings)
            {
                panelFields.Controls.Add(new Label { Text = fieldMapping.Name, Location = new Point(10, y + 3), Width = 150 });
                ComboBox cbo = new ComboBox { Name = "cbo" + fieldMapping.Name, Location = new Point(170, y), Width = 250 };
                panelFields.Controls.Add(cbo);
                comboBoxes.Add(cbo, fieldMapping);
                y += 27;
            }

            ClientSize = new Size(450, 470);
            Controls.Add(chkInclude);
            Controls.Add(lblPrefix);
            Controls.Add(txtPrefix);
            Controls.Add(btnGenerate);
            Controls.Add(btnAutoSelect);
            Controls.Add(panelFields);
            Load += OutputFieldsPanel_Load;
            FormClosing += OutputFieldsPanel_FormClosing;
        }
    }
}
