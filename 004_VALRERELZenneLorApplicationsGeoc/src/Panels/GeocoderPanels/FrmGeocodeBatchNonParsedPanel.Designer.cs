namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.GeocoderPanels
{
    partial class FrmGeocodeBatchNonParsedPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtRemaining = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtCompleted = new System.Windows.Forms.TextBox();
            this.txtOutputFilePath = new System.Windows.Forms.TextBox();
            this.rdoOutputToTextFile = new System.Windows.Forms.RadioButton();
            this.btnChooseOutputFile = new System.Windows.Forms.Button();
            this.rdoOutputToInputDatabase = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkIncludeBookKeepingFields = new System.Windows.Forms.CheckBox();
            this.chkIncludeReferenceFeatureGeometry = new System.Windows.Forms.CheckBox();
            this.chkIncludeInputAddressFields = new System.Windows.Forms.CheckBox();
            this.chkIncludeOutputGeocodeFields = new System.Windows.Forms.CheckBox();
            this.chkIncludeParsedAddressFields = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.chkIncludeMatchedAddressFields = new System.Windows.Forms.CheckBox();
            this.chkIncludeCensusValuesFields = new System.Windows.Forms.CheckBox();
            this.chkIncludeReferenceFeatureFields = new System.Windows.Forms.CheckBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.panelDatabaseChooser = new System.Windows.Forms.Panel();
            this.chkNonProcessedOnly = new System.Windows.Forms.CheckBox();
            this.chkShowBatchOutput = new System.Windows.Forms.CheckBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.cboInputFieldOther = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cboInputFieldId = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cboInputFieldZip = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cboInputFieldCity = new System.Windows.Forms.ComboBox();
            this.cboInputFieldState = new System.Windows.Forms.ComboBox();
            this.cboInputFieldAddress = new System.Windows.Forms.ComboBox();
            this.btnGeocodeAll = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.cboInputFieldFilterField = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFilterValue = new System.Windows.Forms.TextBox();
            this.chkFilterInputData = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboGeocoderType = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtDelay = new System.Windows.Forms.TextBox();
            this.groupBox12.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.label9);
            this.groupBox12.Controls.Add(this.txtRemaining);
            this.groupBox12.Controls.Add(this.label8);
            this.groupBox12.Controls.Add(this.txtCompleted);
            this.groupBox12.Controls.Add(this.txtOutputFilePath);
            this.groupBox12.Controls.Add(this.rdoOutputToTextFile);
            this.groupBox12.Controls.Add(this.btnChooseOutputFile);
            this.groupBox12.Controls.Add(this.rdoOutputToInputDatabase);
            this.groupBox12.Controls.Add(this.groupBox3);
            this.groupBox12.Location = new System.Drawing.Point(270, 199);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(388, 333);
            this.groupBox12.TabIndex = 82;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Output";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(10, 310);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(57, 13);
            this.label9.TabIndex = 98;
            this.label9.Text = "Remaining";
            // 
            // txtRemaining
            // 
            this.txtRemaining.Location = new System.Drawing.Point(73, 307);
            this.txtRemaining.Name = "txtRemaining";
            this.txtRemaining.Size = new System.Drawing.Size(188, 20);
            this.txtRemaining.TabIndex = 99;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 291);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 13);
            this.label8.TabIndex = 94;
            this.label8.Text = "Completed";
            // 
            // txtCompleted
            // 
            this.txtCompleted.Location = new System.Drawing.Point(73, 288);
            this.txtCompleted.Name = "txtCompleted";
            this.txtCompleted.Size = new System.Drawing.Size(188, 20);
            this.txtCompleted.TabIndex = 95;
            // 
            // txtOutputFilePath
            // 
            this.txtOutputFilePath.Location = new System.Drawing.Point(108, 17);
            this.txtOutputFilePath.Name = "txtOutputFilePath";
            this.txtOutputFilePath.Size = new System.Drawing.Size(249, 20);
            this.txtOutputFilePath.TabIndex = 95;
            // 
            // rdoOutputToTextFile
            // 
            this.rdoOutputToTextFile.AutoSize = true;
            this.rdoOutputToTextFile.Checked = true;
            this.rdoOutputToTextFile.Location = new System.Drawing.Point(6, 18);
            this.rdoOutputToTextFile.Name = "rdoOutputToTextFile";
            this.rdoOutputToTextFile.Size = new System.Drawing.Size(105, 17);
            this.rdoOutputToTextFile.TabIndex = 97;
            this.rdoOutputToTextFile.TabStop = true;
            this.rdoOutputToTextFile.Text = "Output to text file";
            this.rdoOutputToTextFile.UseVisualStyleBackColor = true;
            // 
            // btnChooseOutputFile
            // 
            this.btnChooseOutputFile.Location = new System.Drawing.Point(358, 14);
            this.btnChooseOutputFile.Name = "btnChooseOutputFile";
            this.btnChooseOutputFile.Size = new System.Drawing.Size(24, 23);
            this.btnChooseOutputFile.TabIndex = 93;
            this.btnChooseOutputFile.Text = ">";
            this.btnChooseOutputFile.UseVisualStyleBackColor = true;
            this.btnChooseOutputFile.Click += new System.EventHandler(this.btnChooseOutputFile_Click);
            // 
            // rdoOutputToInputDatabase
            // 
            this.rdoOutputToInputDatabase.AutoSize = true;
            this.rdoOutputToInputDatabase.Location = new System.Drawing.Point(6, 38);
            this.rdoOutputToInputDatabase.Name = "rdoOutputToInputDatabase";
            this.rdoOutputToInputDatabase.Size = new System.Drawing.Size(142, 17);
            this.rdoOutputToInputDatabase.TabIndex = 96;
            this.rdoOutputToInputDatabase.Text = "Output to input database";
            this.rdoOutputToInputDatabase.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkIncludeBookKeepingFields);
            this.groupBox3.Controls.Add(this.chkIncludeReferenceFeatureGeometry);
            this.groupBox3.Controls.Add(this.chkIncludeInputAddressFields);
            this.groupBox3.Controls.Add(this.chkIncludeOutputGeocodeFields);
            this.groupBox3.Controls.Add(this.chkIncludeParsedAddressFields);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.chkIncludeMatchedAddressFields);
            this.groupBox3.Controls.Add(this.chkIncludeCensusValuesFields);
            this.groupBox3.Controls.Add(this.chkIncludeReferenceFeatureFields);
            this.groupBox3.Location = new System.Drawing.Point(6, 63);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(351, 207);
            this.groupBox3.TabIndex = 95;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Output fields";
            // 
            // chkIncludeBookKeepingFields
            // 
            this.chkIncludeBookKeepingFields.AutoSize = true;
            this.chkIncludeBookKeepingFields.Enabled = false;
            this.chkIncludeBookKeepingFields.Location = new System.Drawing.Point(6, 42);
            this.chkIncludeBookKeepingFields.Name = "chkIncludeBookKeepingFields";
            this.chkIncludeBookKeepingFields.Size = new System.Drawing.Size(123, 17);
            this.chkIncludeBookKeepingFields.TabIndex = 213;
            this.chkIncludeBookKeepingFields.Text = "Book Keeping Fields";
            this.chkIncludeBookKeepingFields.UseVisualStyleBackColor = true;
            this.chkIncludeBookKeepingFields.CheckedChanged += new System.EventHandler(this.chkIncludeBookKeepingFields_CheckedChanged);
            // 
            // chkIncludeReferenceFeatureGeometry
            // 
            this.chkIncludeReferenceFeatureGeometry.AutoSize = true;
            this.chkIncludeReferenceFeatureGeometry.Enabled = false;
            this.chkIncludeReferenceFeatureGeometry.Location = new System.Drawing.Point(26, 148);
            this.chkIncludeReferenceFeatureGeometry.Name = "chkIncludeReferenceFeatureGeometry";
            this.chkIncludeReferenceFeatureGeometry.Size = new System.Drawing.Size(212, 17);
            this.chkIncludeReferenceFeatureGeometry.TabIndex = 212;
            this.chkIncludeReferenceFeatureGeometry.Text = "Include Geometry (Results in huge size)";
            this.chkIncludeReferenceFeatureGeometry.UseVisualStyleBackColor = true;
            // 
            // chkIncludeInputAddressFields
            // 
            this.chkIncludeInputAddressFields.AutoSize = true;
            this.chkIncludeInputAddressFields.Enabled = false;
            this.chkIncludeInputAddressFields.Location = new System.Drawing.Point(6, 65);
            this.chkIncludeInputAddressFields.Name = "chkIncludeInputAddressFields";
            this.chkIncludeInputAddressFields.Size = new System.Drawing.Size(121, 17);
            this.chkIncludeInputAddressFields.TabIndex = 90;
            this.chkIncludeInputAddressFields.Text = "Input Address Fields";
            this.chkIncludeInputAddressFields.UseVisualStyleBackColor = true;
            this.chkIncludeInputAddressFields.CheckedChanged += new System.EventHandler(this.chkIncludeInputAddressFields_CheckedChanged);
            // 
            // chkIncludeOutputGeocodeFields
            // 
            this.chkIncludeOutputGeocodeFields.AutoSize = true;
            this.chkIncludeOutputGeocodeFields.Enabled = false;
            this.chkIncludeOutputGeocodeFields.Location = new System.Drawing.Point(6, 19);
            this.chkIncludeOutputGeocodeFields.Name = "chkIncludeOutputGeocodeFields";
            this.chkIncludeOutputGeocodeFields.Size = new System.Drawing.Size(100, 17);
            this.chkIncludeOutputGeocodeFields.TabIndex = 84;
            this.chkIncludeOutputGeocodeFields.Text = "Geocode Fields";
            this.chkIncludeOutputGeocodeFields.UseVisualStyleBackColor = true;
            this.chkIncludeOutputGeocodeFields.CheckedChanged += new System.EventHandler(this.chkIncludeOutputGeocodeFields_CheckedChanged);
            // 
            // chkIncludeParsedAddressFields
            // 
            this.chkIncludeParsedAddressFields.AutoSize = true;
            this.chkIncludeParsedAddressFields.Enabled = false;
            this.chkIncludeParsedAddressFields.Location = new System.Drawing.Point(6, 87);
            this.chkIncludeParsedAddressFields.Name = "chkIncludeParsedAddressFields";
            this.chkIncludeParsedAddressFields.Size = new System.Drawing.Size(130, 17);
            this.chkIncludeParsedAddressFields.TabIndex = 85;
            this.chkIncludeParsedAddressFields.Text = "Parsed Address Fields";
            this.chkIncludeParsedAddressFields.UseVisualStyleBackColor = true;
            this.chkIncludeParsedAddressFields.CheckedChanged += new System.EventHandler(this.chkIncludeParsedAddressFields_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(109, 19);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(57, 13);
            this.label7.TabIndex = 89;
            this.label7.Text = "* Required";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkIncludeMatchedAddressFields
            // 
            this.chkIncludeMatchedAddressFields.AutoSize = true;
            this.chkIncludeMatchedAddressFields.Enabled = false;
            this.chkIncludeMatchedAddressFields.Location = new System.Drawing.Point(6, 108);
            this.chkIncludeMatchedAddressFields.Name = "chkIncludeMatchedAddressFields";
            this.chkIncludeMatchedAddressFields.Size = new System.Drawing.Size(139, 17);
            this.chkIncludeMatchedAddressFields.TabIndex = 86;
            this.chkIncludeMatchedAddressFields.Text = "Matched Address Fields";
            this.chkIncludeMatchedAddressFields.UseVisualStyleBackColor = true;
            this.chkIncludeMatchedAddressFields.CheckedChanged += new System.EventHandler(this.chkIncludeMatchedAddressFields_CheckedChanged);
            // 
            // chkIncludeCensusValuesFields
            // 
            this.chkIncludeCensusValuesFields.AutoSize = true;
            this.chkIncludeCensusValuesFields.Enabled = false;
            this.chkIncludeCensusValuesFields.Location = new System.Drawing.Point(6, 171);
            this.chkIncludeCensusValuesFields.Name = "chkIncludeCensusValuesFields";
            this.chkIncludeCensusValuesFields.Size = new System.Drawing.Size(191, 17);
            this.chkIncludeCensusValuesFields.TabIndex = 88;
            this.chkIncludeCensusValuesFields.Text = "Census Fields (Makes it run slower)";
            this.chkIncludeCensusValuesFields.UseVisualStyleBackColor = true;
            this.chkIncludeCensusValuesFields.CheckedChanged += new System.EventHandler(this.chkIncludeCensusValuesFields_CheckedChanged);
            // 
            // chkIncludeReferenceFeatureFields
            // 
            this.chkIncludeReferenceFeatureFields.AutoSize = true;
            this.chkIncludeReferenceFeatureFields.Enabled = false;
            this.chkIncludeReferenceFeatureFields.Location = new System.Drawing.Point(6, 129);
            this.chkIncludeReferenceFeatureFields.Name = "chkIncludeReferenceFeatureFields";
            this.chkIncludeReferenceFeatureFields.Size = new System.Drawing.Size(145, 17);
            this.chkIncludeReferenceFeatureFields.TabIndex = 87;
            this.chkIncludeReferenceFeatureFields.Text = "Reference Feature Fields";
            this.chkIncludeReferenceFeatureFields.UseVisualStyleBackColor = true;
            this.chkIncludeReferenceFeatureFields.CheckedChanged += new System.EventHandler(this.chkIncludeReferenceFeatureFields_CheckedChanged);
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.panelDatabaseChooser);
            this.groupBox11.Location = new System.Drawing.Point(12, 12);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(646, 185);
            this.groupBox11.TabIndex = 81;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Database";
            // 
            // panelDatabaseChooser
            // 
            this.panelDatabaseChooser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDatabaseChooser.Location = new System.Drawing.Point(3, 16);
            this.panelDatabaseChooser.Name = "panelDatabaseChooser";
            this.panelDatabaseChooser.Size = new System.Drawing.Size(640, 166);
            this.panelDatabaseChooser.TabIndex = 84;
            // 
            // chkNonProcessedOnly
            // 
            this.chkNonProcessedOnly.AutoSize = true;
            this.chkNonProcessedOnly.Location = new System.Drawing.Point(14, 19);
            this.chkNonProcessedOnly.Name = "chkNonProcessedOnly";
            this.chkNonProcessedOnly.Size = new System.Drawing.Size(206, 17);
            this.chkNonProcessedOnly.TabIndex = 65;
            this.chkNonProcessedOnly.Text = "Filter By Non-Processed Records Only";
            this.chkNonProcessedOnly.UseVisualStyleBackColor = true;
            // 
            // chkShowBatchOutput
            // 
            this.chkShowBatchOutput.AutoSize = true;
            this.chkShowBatchOutput.Location = new System.Drawing.Point(173, 543);
            this.chkShowBatchOutput.Name = "chkShowBatchOutput";
            this.chkShowBatchOutput.Size = new System.Drawing.Size(88, 17);
            this.chkShowBatchOutput.TabIndex = 83;
            this.chkShowBatchOutput.Text = "Show Output";
            this.chkShowBatchOutput.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.cboInputFieldOther);
            this.groupBox10.Controls.Add(this.label10);
            this.groupBox10.Controls.Add(this.cboInputFieldId);
            this.groupBox10.Controls.Add(this.label11);
            this.groupBox10.Controls.Add(this.cboInputFieldZip);
            this.groupBox10.Controls.Add(this.label6);
            this.groupBox10.Controls.Add(this.label5);
            this.groupBox10.Controls.Add(this.label3);
            this.groupBox10.Controls.Add(this.label4);
            this.groupBox10.Controls.Add(this.cboInputFieldCity);
            this.groupBox10.Controls.Add(this.cboInputFieldState);
            this.groupBox10.Controls.Add(this.cboInputFieldAddress);
            this.groupBox10.Location = new System.Drawing.Point(12, 199);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(252, 165);
            this.groupBox10.TabIndex = 80;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Input Fields";
            // 
            // cboInputFieldOther
            // 
            this.cboInputFieldOther.FormattingEnabled = true;
            this.cboInputFieldOther.Location = new System.Drawing.Point(71, 123);
            this.cboInputFieldOther.Name = "cboInputFieldOther";
            this.cboInputFieldOther.Size = new System.Drawing.Size(162, 21);
            this.cboInputFieldOther.TabIndex = 28;
            this.cboInputFieldOther.DropDown += new System.EventHandler(this.cboInputFieldOther_DropDown);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(29, 126);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(33, 13);
            this.label10.TabIndex = 27;
            this.label10.Text = "Other";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboInputFieldId
            // 
            this.cboInputFieldId.FormattingEnabled = true;
            this.cboInputFieldId.Location = new System.Drawing.Point(71, 18);
            this.cboInputFieldId.Name = "cboInputFieldId";
            this.cboInputFieldId.Size = new System.Drawing.Size(162, 21);
            this.cboInputFieldId.TabIndex = 3;
            this.cboInputFieldId.DropDown += new System.EventHandler(this.cboInputFieldId_DropDown);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(49, 23);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(16, 13);
            this.label11.TabIndex = 26;
            this.label11.Text = "Id";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboInputFieldZip
            // 
            this.cboInputFieldZip.FormattingEnabled = true;
            this.cboInputFieldZip.Location = new System.Drawing.Point(71, 102);
            this.cboInputFieldZip.Name = "cboInputFieldZip";
            this.cboInputFieldZip.Size = new System.Drawing.Size(162, 21);
            this.cboInputFieldZip.TabIndex = 7;
            this.cboInputFieldZip.DropDown += new System.EventHandler(this.cboInputFieldZip_DropDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Address";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(41, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(24, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "City";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(33, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "State";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(43, 105);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(22, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Zip";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboInputFieldCity
            // 
            this.cboInputFieldCity.FormattingEnabled = true;
            this.cboInputFieldCity.Location = new System.Drawing.Point(71, 60);
            this.cboInputFieldCity.Name = "cboInputFieldCity";
            this.cboInputFieldCity.Size = new System.Drawing.Size(162, 21);
            this.cboInputFieldCity.TabIndex = 5;
            this.cboInputFieldCity.DropDown += new System.EventHandler(this.cboInputFieldCity_DropDown);
            // 
            // cboInputFieldState
            // 
            this.cboInputFieldState.FormattingEnabled = true;
            this.cboInputFieldState.Location = new System.Drawing.Point(71, 81);
            this.cboInputFieldState.Name = "cboInputFieldState";
            this.cboInputFieldState.Size = new System.Drawing.Size(162, 21);
            this.cboInputFieldState.TabIndex = 6;
            this.cboInputFieldState.DropDown += new System.EventHandler(this.cboInputFieldState_DropDown);
            // 
            // cboInputFieldAddress
            // 
            this.cboInputFieldAddress.FormattingEnabled = true;
            this.cboInputFieldAddress.Location = new System.Drawing.Point(71, 39);
            this.cboInputFieldAddress.Name = "cboInputFieldAddress";
            this.cboInputFieldAddress.Size = new System.Drawing.Size(162, 21);
            this.cboInputFieldAddress.TabIndex = 4;
            this.cboInputFieldAddress.DropDown += new System.EventHandler(this.cboInputFieldAddress_DropDown);
            // 
            // btnGeocodeAll
            // 
            this.btnGeocodeAll.Enabled = false;
            this.btnGeocodeAll.Location = new System.Drawing.Point(15, 538);
            this.btnGeocodeAll.Name = "btnGeocodeAll";
            this.btnGeocodeAll.Size = new System.Drawing.Size(73, 22);
            this.btnGeocodeAll.TabIndex = 78;
            this.btnGeocodeAll.Text = "Geocode";
            this.btnGeocodeAll.UseVisualStyleBackColor = true;
            this.btnGeocodeAll.Click += new System.EventHandler(this.btnGeocodeAll_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(94, 538);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(73, 22);
            this.btnCancel.TabIndex = 79;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // cboInputFieldFilterField
            // 
            this.cboInputFieldFilterField.FormattingEnabled = true;
            this.cboInputFieldFilterField.Location = new System.Drawing.Point(71, 92);
            this.cboInputFieldFilterField.Name = "cboInputFieldFilterField";
            this.cboInputFieldFilterField.Size = new System.Drawing.Size(162, 21);
            this.cboInputFieldFilterField.TabIndex = 67;
            this.cboInputFieldFilterField.DropDown += new System.EventHandler(this.cboInputFieldFilterField_DropDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 66;
            this.label1.Text = "Filter Field";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 116);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 68;
            this.label2.Text = "Filter Value";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFilterValue
            // 
            this.txtFilterValue.Location = new System.Drawing.Point(71, 113);
            this.txtFilterValue.Name = "txtFilterValue";
            this.txtFilterValue.Size = new System.Drawing.Size(162, 20);
            this.txtFilterValue.TabIndex = 90;
            // 
            // chkFilterInputData
            // 
            this.chkFilterInputData.AutoSize = true;
            this.chkFilterInputData.Location = new System.Drawing.Point(14, 69);
            this.chkFilterInputData.Name = "chkFilterInputData";
            this.chkFilterInputData.Size = new System.Drawing.Size(120, 17);
            this.chkFilterInputData.TabIndex = 91;
            this.chkFilterInputData.Text = "Filter By Input Value";
            this.chkFilterInputData.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkFilterInputData);
            this.groupBox1.Controls.Add(this.chkNonProcessedOnly);
            this.groupBox1.Controls.Add(this.txtFilterValue);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cboInputFieldFilterField);
            this.groupBox1.Location = new System.Drawing.Point(12, 370);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(252, 162);
            this.groupBox1.TabIndex = 92;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Input Data Filtering";
            // 
            // cboGeocoderType
            // 
            this.cboGeocoderType.FormattingEnabled = true;
            this.cboGeocoderType.Location = new System.Drawing.Point(267, 540);
            this.cboGeocoderType.Name = "cboGeocoderType";
            this.cboGeocoderType.Size = new System.Drawing.Size(162, 21);
            this.cboGeocoderType.TabIndex = 93;
            this.cboGeocoderType.DropDown += new System.EventHandler(this.cboGeocoderType_DropDown);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(448, 544);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 13);
            this.label12.TabIndex = 94;
            this.label12.Text = "Delay (ms)";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDelay
            // 
            this.txtDelay.Location = new System.Drawing.Point(512, 540);
            this.txtDelay.Name = "txtDelay";
            this.txtDelay.Size = new System.Drawing.Size(48, 20);
            this.txtDelay.TabIndex = 95;
            // 
            // FrmGeocodeBatchNonParsedPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(679, 589);
            this.Controls.Add(this.txtDelay);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.cboGeocoderType);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox12);
            this.Controls.Add(this.groupBox11);
            this.Controls.Add(this.chkShowBatchOutput);
            this.Controls.Add(this.groupBox10);
            this.Controls.Add(this.btnGeocodeAll);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmGeocodeBatchNonParsedPanel";
            this.Load += new System.EventHandler(this.FrmGeocodeBatchNonParsedPanel_Load);
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.CheckBox chkIncludeCensusValuesFields;
        private System.Windows.Forms.CheckBox chkIncludeReferenceFeatureFields;
        private System.Windows.Forms.CheckBox chkIncludeMatchedAddressFields;
        private System.Windows.Forms.CheckBox chkIncludeParsedAddressFields;
        private System.Windows.Forms.CheckBox chkIncludeOutputGeocodeFields;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.CheckBox chkNonProcessedOnly;
        private System.Windows.Forms.CheckBox chkShowBatchOutput;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.ComboBox cboInputFieldId;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cboInputFieldZip;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cboInputFieldCity;
        private System.Windows.Forms.ComboBox cboInputFieldState;
        private System.Windows.Forms.ComboBox cboInputFieldAddress;
        private System.Windows.Forms.Button btnGeocodeAll;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panelDatabaseChooser;
        private System.Windows.Forms.TextBox txtFilterValue;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboInputFieldFilterField;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkFilterInputData;
        private System.Windows.Forms.RadioButton rdoOutputToInputDatabase;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnChooseOutputFile;
        private System.Windows.Forms.RadioButton rdoOutputToTextFile;
        private System.Windows.Forms.TextBox txtOutputFilePath;
        private System.Windows.Forms.CheckBox chkIncludeInputAddressFields;
        private System.Windows.Forms.ComboBox cboGeocoderType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtCompleted;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtRemaining;
        private System.Windows.Forms.CheckBox chkIncludeReferenceFeatureGeometry;
        private System.Windows.Forms.CheckBox chkIncludeBookKeepingFields;
        private System.Windows.Forms.ComboBox cboInputFieldOther;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtDelay;
    }
}
