/*
 * Lets the user choose which column of an output table receives each geocode output value. On load
 * it fills every combo box with the table's column names from SchemaManager, then binds the
 * Include checkbox and each combo box's Text to entries of OutputFieldMappings, so each edit is
 * written back at once. Auto Generate adds one column per field mapping, named as the prefix text
 * box plus Prefix plus the mapping name, then reloads the lists and reselects by that naming; Auto
 * Select only reselects. SchemaManager, TableName and OutputFieldMappings need to be set before
 * the form loads; a failure in any step is caught and shown in a message box. When the user closes
 * the form it is hidden instead, so the same instance and its bindings can be shown again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.OutputFieldPanels
{
	public class FrmOutputGeocodeFieldsPanel : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label81;
		private System.Windows.Forms.ComboBox cboLongitude;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.ComboBox cboMatchType;
		private System.Windows.Forms.Label label47;
		/// <summary>
		/// Bound to the mappings' Enabled flag; while unchecked, automatic column selection does
		/// nothing.
		/// </summary>
		private System.Windows.Forms.CheckBox chkInclude;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.ComboBox cboLocationType;
		private System.Windows.Forms.Button btnGenerate;
		private System.Windows.Forms.ComboBox cboLatitude;
		private System.Windows.Forms.ComboBox cboMatchScore;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cboFeatureMatchResultType;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cboMatchedGeographyType;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox cboInterpolationType;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox cboInterpolationSubType;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.ComboBox cboBestMatchType;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.ComboBox cboBestMatchNotes;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.ComboBox cboFeatureMatchingNotes;
		private System.Windows.Forms.Label label011;
		private System.Windows.Forms.ComboBox cboFeatureMatchResultCount;
		/// <summary>
		/// Its text goes in front of Prefix in every generated or auto-selected column name, and is
		/// read at the moment each name is built.
		/// </summary>
		private System.Windows.Forms.TextBox txtPrefix;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.ComboBox cboQuality;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnAutoSelect;
		private System.Windows.Forms.ComboBox cboFeatureMatchingTieNotes;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cboTieHandlingStrategyType;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cboRegionSize;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox cboRegionSizeUnits;
		private System.Windows.Forms.ComboBox cboNaaccrGISCoordinateQualityCode;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox cboNaaccrGISCoordinateQualityType;
		private System.Windows.Forms.Label label16;

		public ISchemaManager SchemaManager { get; set; }
		public string TableName { get; set; }
		public OutputDatabaseFieldMappings OutputFieldMappings { get; set; }
		public string Prefix { get; set; }
		public string FormName { get; set; }
		/// <summary>
		/// Set only after every binding has been added, so that BindToConfiguration does not add
		/// the same bindings again on a later call.
		/// </summary>
		public bool IsDataBound { get; set; }

		public FrmOutputGeocodeFieldsPanel()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Assigns the mappings and prefix before the controls exist; the parameterless constructor
        /// leaves both null for the caller to set.
        /// </summary>
        public FrmOutputGeocodeFieldsPanel(OutputDatabaseFieldMappings outputFieldMappings, string prefix)
		{
			OutputFieldMappings = outputFieldMappings;
			Prefix = prefix;
			InitializeComponent();
		}

		/// <summary>
		/// Each combo box is bound to the mapping with the matching name, and the same names are
		/// used in SetSelectedColumns. Load calls this after the lists are filled, so the
		/// default-name selection in BindComboBox has items to match.
		/// </summary>
		public void BindToConfiguration()
		{
			try
			{
				if (!IsDataBound)
				{
					// OnPropertyChanged writes Enabled back to the mappings on every check change,
					// not only when focus leaves the box.
					chkInclude.DataBindings.Add("Checked", OutputFieldMappings, "Enabled", true, DataSourceUpdateMode.OnPropertyChanged);

					BindComboBox(cboLatitude, OutputFieldMappings.GetFieldMapping("Latitude"));
					BindComboBox(cboLongitude, OutputFieldMappings.GetFieldMapping("Longitude"));
					BindComboBox(cboMatchType, OutputFieldMappings.GetFieldMapping("MatchType"));
					BindComboBox(cboMatchScore, OutputFieldMappings.GetFieldMapping("MatchScore"));
					BindComboBox(cboQuality, OutputFieldMappings.GetFieldMapping("GeocodeQualityType"));
					BindComboBox(cboNaaccrGISCoordinateQualityCode, OutputFieldMappings.GetFieldMapping("NAACCRQualCode"));
					BindComboBox(cboNaaccrGISCoordinateQualityType, OutputFieldMappings.GetFieldMapping("NAACCRQualType"));
					BindComboBox(cboLocationType, OutputFieldMappings.GetFieldMapping("LocationType"));
					BindComboBox(cboFeatureMatchResultType, OutputFieldMappings.GetFieldMapping("FM_ResultType"));
					BindComboBox(cboFeatureMatchingNotes, OutputFieldMappings.GetFieldMapping("FM_Notes"));
					BindComboBox(cboFeatureMatchingTieNotes, OutputFieldMappings.GetFieldMapping("FM_TieNotes"));
					BindComboBox(cboTieHandlingStrategyType, OutputFieldMappings.GetFieldMapping("FM_TieStrategy"));
					BindComboBox(cboFeatureMatchResultCount, OutputFieldMappings.GetFieldMapping("FM_ResultCount"));

                    BindComboBox(cboMatchedGeographyType, OutputFieldMappings.GetFieldMapping("FM_GeographyType"));
                    BindComboBox(cboInterpolationType, OutputFieldMappings.GetFieldMapping("InterpolationType"));
                    BindComboBox(cboInterpolationSubType, OutputFieldMappings.GetFieldMapping("InterpolationSubType"));
					BindComboBox(cboBestMatchType, OutputFieldMappings.GetFieldMapping("FM_SelectionMethod"));
					BindComboBox(cboBestMatchNotes, OutputFieldMappings.GetFieldMapping("FM_SelectionNotes"));
					BindComboBox(cboRegionSize, OutputFieldMappings.GetFieldMapping("RegionSize"));
					BindComboBox(cboRegionSizeUnits, OutputFieldMappings.GetFieldMapping("RegionSizeUnits"));

					IsDataBound = true;
				}
			}
			catch (Exception exc)
			{
				// The error is reported instead of rethrown; the dialog's result is not read, so
				// Retry and Cancel both just close it.
				string text = "Error binding to configuration:";
				text += System.Environment.NewLine;
				text += exc.Message;

				MessageBox.Show(this, text, "Exception Occurred", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);
			}
		}

		/// <summary>
		/// Fetches the column list once and gives the same array to each combo box.
		/// </summary>
		public void SetAllComboBoxItems()
		{
			string[] columnMappings;
			try
			{
				columnMappings = SchemaManager.GetColumnNames(TableName);
				foreach (Control control in Controls)
				{
					// Exact type test: only direct children of the form that are exactly ComboBox
					// get items, not subclasses or controls inside containers.
					if (control.GetType() == typeof(ComboBox))
					{
						SetComboBoxItems((ComboBox)control, columnMappings);
					}
				}
			}
			catch (Exception exc)
			{
				string text = "Error getting fields:";
				text += System.Environment.NewLine;
				text += exc.Message;

				MessageBox.Show(this, text, "Exception Occurred", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);
			}
		}

		/// <summary>
		/// Replaces the list rather than appending, so calling this after columns are added does
		/// not create duplicates.
		/// </summary>
		public void SetComboBoxItems(ComboBox cbo, string[] items)
		{
			cbo.Items.Clear();
			cbo.Items.AddRange(items);
		}

		/// <summary>
		/// The data source must be a FieldMapping, otherwise the cast throws and the caller reports
		/// the error. After Text is bound to Value, the method tries to select the default column
		/// name. For example, a prefix box of "g_", Prefix "out" and DefaultValue "Latitude" select
		/// "g_outLatitude" if the list has it, and that selection then updates Value.
		/// </summary>
		public void BindComboBox(ComboBox cbo, object dataSource)
		{
			cbo.DataBindings.Add("Text", dataSource, "Value", true, DataSourceUpdateMode.OnPropertyChanged);
            SetSelectedComboBoxItem(cbo, txtPrefix.Text + Prefix + ((VALREREL.ZenneLor.Common.FieldMappings.FieldMapping)dataSource).DefaultValue);
		}

		/// <summary>
		/// Case-insensitive comparison in which the first match wins; with no match the current
		/// selection and text stay as they are.
		/// </summary>
		public void SetSelectedComboBoxItem(ComboBox cbo, string value)
		{
			foreach (string str in cbo.Items)
			{
				if (string.Compare(str, value, true) == 0)
				{
					cbo.SelectedItem = str;
					break;
				}
			}
		}

		/// <summary>
		/// Builds four parallel lists in which index i describes one column: its name, maximum
		/// length, precision and type.
		/// </summary>
		private void btnGenerate_Click(object sender, EventArgs e)
		{
			List<string> columns;
			List<int> max;
			List<int> precision;
			List<DatabaseSuperDataType> types;

			try
			{
				columns = new List<string>();
				max = new List<int>();
				precision = new List<int>();
				types = new List<DatabaseSuperDataType>();

				// Columns follow the order of OutputFieldMappings.FieldMappings, using the same
				// prefix rule as the selection code.
				foreach (DatabaseFieldMapping fm in OutputFieldMappings.FieldMappings)
				{
					columns.Add(txtPrefix.Text + Prefix + fm.Name);
					max.Add(fm.MaxLength);
					precision.Add(fm.Precision);
					types.Add(fm.Type);
				}

				SchemaManager.AddColumnsToTable(TableName, columns, types, max, precision, true);
				// The new columns must be loaded into the lists before SetSelectedColumns can find
				// and select them.
				SetAllComboBoxItems();
				SetSelectedColumns();
			}
			catch (Exception exc)
			{
				string text = "Error creating fields:";
				text += System.Environment.NewLine;
				text += exc.Message;

				MessageBox.Show(this, text, "Exception Occurred", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);
			}
		}

		private void btnAutoSelect_Click(object sender, EventArgs e)
		{
			SetSelectedColumns();
		}

		/// <summary>
		/// Uses fixed column suffixes instead of reading the mappings, so these names have to match
		/// the mapping names used in BindToConfiguration.
		/// </summary>
		private void SetSelectedColumns()
		{
			try
			{
                if (chkInclude.Checked)
                {
                    SetSelectedComboBoxItem(cboLatitude, txtPrefix.Text + Prefix + "Latitude");
                    SetSelectedComboBoxItem(cboLongitude, txtPrefix.Text + Prefix + "Longitude");
                    SetSelectedComboBoxItem(cboMatchType, txtPrefix.Text + Prefix + "MatchType");
                    SetSelectedComboBoxItem(cboMatchScore, txtPrefix.Text + Prefix + "MatchScore");
                    SetSelectedComboBoxItem(cboQuality, txtPrefix.Text + Prefix + "GeocodeQualityType");
                    SetSelectedComboBoxItem(cboNaaccrGISCoordinateQualityCode, txtPrefix.Text + Prefix + "NAACCRQualCode");
                    SetSelectedComboBoxItem(cboNaaccrGISCoordinateQualityType, txtPrefix.Text + Prefix + "NAACCRQualType");
                    SetSelectedComboBoxItem(cboLocationType, txtPrefix.Text + Prefix + "LocationType");
                    SetSelectedComboBoxItem(cboFeatureMatchResultType, txtPrefix.Text + Prefix + "FM_ResultType");
                    SetSelectedComboBoxItem(cboFeatureMatchingNotes, txtPrefix.Text + Prefix + "FM_Notes");
                    SetSelectedComboBoxItem(cboFeatureMatchingTieNotes, txtPrefix.Text + Prefix + "FM_TieNotes");
                    SetSelectedComboBoxItem(cboTieHandlingStrategyType, txtPrefix.Text + Prefix + "FM_TieStrategy");
                    SetSelectedComboBoxItem(cboFeatureMatchResultCount, txtPrefix.Text + Prefix + "FM_ResultCount");
                    SetSelectedComboBoxItem(cboMatchedGeographyType, txtPrefix.Text + Prefix + "FM_GeographyType");
                    SetSelectedComboBoxItem(cboInterpolationType, txtPrefix.Text + Prefix + "InterpolationType");
                    SetSelectedComboBoxItem(cboInterpolationSubType, txtPrefix.Text + Prefix + "InterpolationSubType");
                    SetSelectedComboBoxItem(cboBestMatchType, txtPrefix.Text + Prefix + "FM_SelectionMethod");
                    SetSelectedComboBoxItem(cboBestMatchNotes, txtPrefix.Text + Prefix + "FM_SelectionNotes");
                    SetSelectedComboBoxItem(cboRegionSize, txtPrefix.Text + Prefix + "RegionSize");
                    SetSelectedComboBoxItem(cboRegionSizeUnits, txtPrefix.Text + Prefix + "RegionSizeUnits");
                }
			}
			catch (Exception exc)
			{
				string text = "Error setting fields:";
				text += System.Environment.NewLine;
				text += exc.Message;

				MessageBox.Show(this, text, "Exception Occurred", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);
			}
		}

		/// <summary>
		/// Items come before binding so that default selections can match, and the title is built
		/// from FormName, for example "Parcels" gives "Parcels Output Fields".
		/// </summary>
		private void FrmOutputAddressFieldsPanel_Load(object sender, EventArgs e)
		{
			SetAllComboBoxItems();
			BindToConfiguration();
			this.Text = FormName + " Output Fields";
		}

		/// <summary>
		/// Only a close started by the user is cancelled; other close reasons, such as the
		/// application exiting, still dispose the form.
		/// </summary>
		private void FrmOutputAddressFieldsPanel_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}

		/// <summary>
		/// Disposes the component container when there is one, then lets the base form release its
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls, places the combo boxes in one column at x = 133 with their labels
		/// to the left, and wires up the button Click, Load and FormClosing handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOutputGeocodeFieldsPanel));
			this.label81 = new System.Windows.Forms.Label();
			this.cboLongitude = new System.Windows.Forms.ComboBox();
			this.label41 = new System.Windows.Forms.Label();
			this.cboMatchType = new System.Windows.Forms.ComboBox();
			this.label47 = new System.Windows.Forms.Label();
			this.chkInclude = new System.Windows.Forms.CheckBox();
			this.label42 = new System.Windows.Forms.Label();
			this.cboLocationType = new System.Windows.Forms.ComboBox();
			this.btnGenerate = new System.Windows.Forms.Button();
			this.cboLatitude = new System.Windows.Forms.ComboBox();
			this.cboMatchScore = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.cboFeatureMatchResultType = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cboMatchedGeographyType = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.cboInterpolationType = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.cboInterpolationSubType = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.cboBestMatchType = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.cboBestMatchNotes = new System.Windows.Forms.ComboBox();
			this.label14 = new System.Windows.Forms.Label();
			this.cboFeatureMatchingNotes = new System.Windows.Forms.ComboBox();
			this.label011 = new System.Windows.Forms.Label();
			this.cboFeatureMatchResultCount = new System.Windows.Forms.ComboBox();
			this.txtPrefix = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.cboQuality = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnAutoSelect = new System.Windows.Forms.Button();
			this.cboFeatureMatchingTieNotes = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cboTieHandlingStrategyType = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.cboRegionSize = new System.Windows.Forms.ComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.cboRegionSizeUnits = new System.Windows.Forms.ComboBox();
			this.cboNaaccrGISCoordinateQualityCode = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.cboNaaccrGISCoordinateQualityType = new System.Windows.Forms.ComboBox();
			this.label16 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label81
			// 
			this.label81.AutoSize = true;
			this.label81.Location = new System.Drawing.Point(73, 58);
			this.label81.Name = "label81";
			this.label81.Size = new System.Drawing.Size(54, 13);
			this.label81.TabIndex = 174;
			this.label81.Text = "Longitude";
			// 
			// cboLongitude
			// 
			this.cboLongitude.FormattingEnabled = true;
			this.cboLongitude.Location = new System.Drawing.Point(133, 55);
			this.cboLongitude.Name = "cboLongitude";
			this.cboLongitude.Size = new System.Drawing.Size(163, 21);
			this.cboLongitude.TabIndex = 3;
			// 
			// label41
			// 
			this.label41.AutoSize = true;
			this.label41.Location = new System.Drawing.Point(82, 37);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(46, 13);
			this.label41.TabIndex = 149;
			this.label41.Text = "Latitude";
			// 
			// cboMatchType
			// 
			this.cboMatchType.FormattingEnabled = true;
			this.cboMatchType.Location = new System.Drawing.Point(133, 76);
			this.cboMatchType.Name = "cboMatchType";
			this.cboMatchType.Size = new System.Drawing.Size(163, 21);
			this.cboMatchType.TabIndex = 4;
			// 
			// label47
			// 
			this.label47.AutoSize = true;
			this.label47.Location = new System.Drawing.Point(52, 183);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(74, 13);
			this.label47.TabIndex = 157;
			this.label47.Text = "Location Type";
			// 
			// chkInclude
			// 
			this.chkInclude.AutoSize = true;
			this.chkInclude.Location = new System.Drawing.Point(133, 11);
			this.chkInclude.Name = "chkInclude";
			this.chkInclude.Size = new System.Drawing.Size(61, 17);
			this.chkInclude.TabIndex = 1;
			this.chkInclude.Text = "Include";
			this.chkInclude.UseVisualStyleBackColor = true;
			// 
			// label42
			// 
			this.label42.AutoSize = true;
			this.label42.Location = new System.Drawing.Point(63, 79);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(63, 13);
			this.label42.TabIndex = 147;
			this.label42.Text = "Match Type";
			// 
			// cboLocationType
			// 
			this.cboLocationType.FormattingEnabled = true;
			this.cboLocationType.Location = new System.Drawing.Point(133, 180);
			this.cboLocationType.Name = "cboLocationType";
			this.cboLocationType.Size = new System.Drawing.Size(163, 21);
			this.cboLocationType.TabIndex = 7;
			// 
			// btnGenerate
			// 
			this.btnGenerate.Location = new System.Drawing.Point(206, 466);
			this.btnGenerate.Name = "btnGenerate";
			this.btnGenerate.Size = new System.Drawing.Size(90, 22);
			this.btnGenerate.TabIndex = 10;
			this.btnGenerate.Text = "Auto Generate";
			this.btnGenerate.UseVisualStyleBackColor = true;
			this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
			// 
			// cboLatitude
			// 
			this.cboLatitude.FormattingEnabled = true;
			this.cboLatitude.Location = new System.Drawing.Point(133, 34);
			this.cboLatitude.Name = "cboLatitude";
			this.cboLatitude.Size = new System.Drawing.Size(163, 21);
			this.cboLatitude.TabIndex = 2;
			// 
			// cboMatchScore
			// 
			this.cboMatchScore.FormattingEnabled = true;
			this.cboMatchScore.Location = new System.Drawing.Point(133, 97);
			this.cboMatchScore.Name = "cboMatchScore";
			this.cboMatchScore.Size = new System.Drawing.Size(163, 21);
			this.cboMatchScore.TabIndex = 5;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(59, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(66, 13);
			this.label5.TabIndex = 196;
			this.label5.Text = "Match Score";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(18, 204);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(110, 13);
			this.label6.TabIndex = 198;
			this.label6.Text = "Feature Match Result";
			// 
			// cboFeatureMatchResultType
			// 
			this.cboFeatureMatchResultType.FormattingEnabled = true;
			this.cboFeatureMatchResultType.Location = new System.Drawing.Point(133, 201);
			this.cboFeatureMatchResultType.Name = "cboFeatureMatchResultType";
			this.cboFeatureMatchResultType.Size = new System.Drawing.Size(163, 21);
			this.cboFeatureMatchResultType.TabIndex = 8;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(23, 307);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(104, 13);
			this.label7.TabIndex = 200;
			this.label7.Text = "Matched Geography";
			// 
			// cboMatchedGeographyType
			// 
			this.cboMatchedGeographyType.FormattingEnabled = true;
			this.cboMatchedGeographyType.Location = new System.Drawing.Point(133, 304);
			this.cboMatchedGeographyType.Name = "cboMatchedGeographyType";
			this.cboMatchedGeographyType.Size = new System.Drawing.Size(163, 21);
			this.cboMatchedGeographyType.TabIndex = 11;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(35, 328);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(96, 13);
			this.label8.TabIndex = 202;
			this.label8.Text = "Interpolation Type";
			// 
			// cboInterpolationType
			// 
			this.cboInterpolationType.FormattingEnabled = true;
			this.cboInterpolationType.Location = new System.Drawing.Point(133, 325);
			this.cboInterpolationType.Name = "cboInterpolationType";
			this.cboInterpolationType.Size = new System.Drawing.Size(163, 21);
			this.cboInterpolationType.TabIndex = 12;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(16, 349);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(114, 13);
			this.label9.TabIndex = 204;
			this.label9.Text = "Interpolation SubType";
			// 
			// cboInterpolationSubType
			// 
			this.cboInterpolationSubType.FormattingEnabled = true;
			this.cboInterpolationSubType.Location = new System.Drawing.Point(133, 346);
			this.cboInterpolationSubType.Name = "cboInterpolationSubType";
			this.cboInterpolationSubType.Size = new System.Drawing.Size(163, 21);
			this.cboInterpolationSubType.TabIndex = 13;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(39, 370);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(87, 13);
			this.label12.TabIndex = 210;
			this.label12.Text = "Best Match Type";
			// 
			// cboBestMatchType
			// 
			this.cboBestMatchType.FormattingEnabled = true;
			this.cboBestMatchType.Location = new System.Drawing.Point(133, 367);
			this.cboBestMatchType.Name = "cboBestMatchType";
			this.cboBestMatchType.Size = new System.Drawing.Size(163, 21);
			this.cboBestMatchType.TabIndex = 14;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(35, 391);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(91, 13);
			this.label13.TabIndex = 212;
			this.label13.Text = "Best Match Notes";
			// 
			// cboBestMatchNotes
			// 
			this.cboBestMatchNotes.FormattingEnabled = true;
			this.cboBestMatchNotes.Location = new System.Drawing.Point(133, 388);
			this.cboBestMatchNotes.Name = "cboBestMatchNotes";
			this.cboBestMatchNotes.Size = new System.Drawing.Size(163, 21);
			this.cboBestMatchNotes.TabIndex = 15;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(20, 246);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(109, 13);
			this.label14.TabIndex = 214;
			this.label14.Text = "Feature Match Count";
			// 
			// cboFeatureMatchingNotes
			// 
			this.cboFeatureMatchingNotes.FormattingEnabled = true;
			this.cboFeatureMatchingNotes.Location = new System.Drawing.Point(133, 222);
			this.cboFeatureMatchingNotes.Name = "cboFeatureMatchingNotes";
			this.cboFeatureMatchingNotes.Size = new System.Drawing.Size(163, 21);
			this.cboFeatureMatchingNotes.TabIndex = 9;
			// 
			// label011
			// 
			this.label011.AutoSize = true;
			this.label011.Location = new System.Drawing.Point(20, 225);
			this.label011.Name = "label011";
			this.label011.Size = new System.Drawing.Size(108, 13);
			this.label011.TabIndex = 216;
			this.label011.Text = "Feature Match Notes";
			// 
			// cboFeatureMatchResultCount
			// 
			this.cboFeatureMatchResultCount.FormattingEnabled = true;
			this.cboFeatureMatchResultCount.Location = new System.Drawing.Point(133, 243);
			this.cboFeatureMatchResultCount.Name = "cboFeatureMatchResultCount";
			this.cboFeatureMatchResultCount.Size = new System.Drawing.Size(163, 21);
			this.cboFeatureMatchResultCount.TabIndex = 10;
			// 
			// txtPrefix
			// 
			this.txtPrefix.Location = new System.Drawing.Point(100, 490);
			this.txtPrefix.Name = "txtPrefix";
			this.txtPrefix.Size = new System.Drawing.Size(100, 20);
			this.txtPrefix.TabIndex = 218;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(61, 493);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(35, 13);
			this.label15.TabIndex = 217;
			this.label15.Text = "Prefix";
			// 
			// cboQuality
			// 
			this.cboQuality.FormattingEnabled = true;
			this.cboQuality.Location = new System.Drawing.Point(133, 118);
			this.cboQuality.Name = "cboQuality";
			this.cboQuality.Size = new System.Drawing.Size(163, 21);
			this.cboQuality.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 121);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(113, 13);
			this.label1.TabIndex = 188;
			this.label1.Text = "Geocode Quality Type";
			// 
			// btnAutoSelect
			// 
			this.btnAutoSelect.Location = new System.Drawing.Point(206, 488);
			this.btnAutoSelect.Name = "btnAutoSelect";
			this.btnAutoSelect.Size = new System.Drawing.Size(90, 22);
			this.btnAutoSelect.TabIndex = 219;
			this.btnAutoSelect.Text = "Auto Select";
			this.btnAutoSelect.UseVisualStyleBackColor = true;
			this.btnAutoSelect.Click += new System.EventHandler(this.btnAutoSelect_Click);
			// 
			// cboFeatureMatchingTieNotes
			// 
			this.cboFeatureMatchingTieNotes.FormattingEnabled = true;
			this.cboFeatureMatchingTieNotes.Location = new System.Drawing.Point(133, 262);
			this.cboFeatureMatchingTieNotes.Name = "cboFeatureMatchingTieNotes";
			this.cboFeatureMatchingTieNotes.Size = new System.Drawing.Size(163, 21);
			this.cboFeatureMatchingTieNotes.TabIndex = 220;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(29, 265);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 13);
			this.label2.TabIndex = 221;
			this.label2.Text = "Tie Breaking Notes";
			// 
			// cboTieHandlingStrategyType
			// 
			this.cboTieHandlingStrategyType.FormattingEnabled = true;
			this.cboTieHandlingStrategyType.Location = new System.Drawing.Point(133, 283);
			this.cboTieHandlingStrategyType.Name = "cboTieHandlingStrategyType";
			this.cboTieHandlingStrategyType.Size = new System.Drawing.Size(163, 21);
			this.cboTieHandlingStrategyType.TabIndex = 222;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(18, 286);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(110, 13);
			this.label3.TabIndex = 223;
			this.label3.Text = "Tie Breaking Strategy";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(63, 412);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(62, 13);
			this.label4.TabIndex = 225;
			this.label4.Text = "Region Size";
			// 
			// cboRegionSize
			// 
			this.cboRegionSize.FormattingEnabled = true;
			this.cboRegionSize.Location = new System.Drawing.Point(133, 409);
			this.cboRegionSize.Name = "cboRegionSize";
			this.cboRegionSize.Size = new System.Drawing.Size(163, 21);
			this.cboRegionSize.TabIndex = 224;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(36, 433);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(89, 13);
			this.label10.TabIndex = 227;
			this.label10.Text = "Region Size Units";
			// 
			// cboRegionSizeUnits
			// 
			this.cboRegionSizeUnits.FormattingEnabled = true;
			this.cboRegionSizeUnits.Location = new System.Drawing.Point(133, 430);
			this.cboRegionSizeUnits.Name = "cboRegionSizeUnits";
			this.cboRegionSizeUnits.Size = new System.Drawing.Size(163, 21);
			this.cboRegionSizeUnits.TabIndex = 226;
			// 
			// cboNaaccrGISCoordinateQualityCode
			// 
			this.cboNaaccrGISCoordinateQualityCode.FormattingEnabled = true;
			this.cboNaaccrGISCoordinateQualityCode.Location = new System.Drawing.Point(133, 138);
			this.cboNaaccrGISCoordinateQualityCode.Name = "cboNaaccrGISCoordinateQualityCode";
			this.cboNaaccrGISCoordinateQualityCode.Size = new System.Drawing.Size(163, 21);
			this.cboNaaccrGISCoordinateQualityCode.TabIndex = 228;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(30, 141);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(97, 13);
			this.label11.TabIndex = 229;
			this.label11.Text = "NAACCR GIS Code";
			// 
			// cboNaaccrGISCoordinateQualityType
			// 
			this.cboNaaccrGISCoordinateQualityType.FormattingEnabled = true;
			this.cboNaaccrGISCoordinateQualityType.Location = new System.Drawing.Point(133, 159);
			this.cboNaaccrGISCoordinateQualityType.Name = "cboNaaccrGISCoordinateQualityType";
			this.cboNaaccrGISCoordinateQualityType.Size = new System.Drawing.Size(163, 21);
			this.cboNaaccrGISCoordinateQualityType.TabIndex = 230;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(29, 162);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(96, 13);
			this.label16.TabIndex = 231;
			this.label16.Text = "NAACCR GIS Type";
			// 
			// FrmOutputGeocodeFieldsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(365, 587);
			this.Controls.Add(this.cboNaaccrGISCoordinateQualityType);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.cboNaaccrGISCoordinateQualityCode);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.cboRegionSizeUnits);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cboRegionSize);
			this.Controls.Add(this.cboTieHandlingStrategyType);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cboFeatureMatchingTieNotes);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnAutoSelect);
			this.Controls.Add(this.txtPrefix);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label011);
			this.Controls.Add(this.cboFeatureMatchResultCount);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.cboFeatureMatchingNotes);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.cboBestMatchNotes);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.cboBestMatchType);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.cboInterpolationSubType);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.cboInterpolationType);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.cboMatchedGeographyType);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.cboFeatureMatchResultType);
			this.Controls.Add(this.cboMatchScore);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.cboQuality);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label81);
			this.Controls.Add(this.cboLongitude);
			this.Controls.Add(this.label41);
			this.Controls.Add(this.cboMatchType);
			this.Controls.Add(this.label47);
			this.Controls.Add(this.chkInclude);
			this.Controls.Add(this.label42);
			this.Controls.Add(this.cboLocationType);
			this.Controls.Add(this.btnGenerate);
			this.Controls.Add(this.cboLatitude);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FrmOutputGeocodeFieldsPanel";
			this.ShowInTaskbar = false;
			this.Text = "Output Fields";
			this.Load += new System.EventHandler(this.FrmOutputAddressFieldsPanel_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmOutputAddressFieldsPanel_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
