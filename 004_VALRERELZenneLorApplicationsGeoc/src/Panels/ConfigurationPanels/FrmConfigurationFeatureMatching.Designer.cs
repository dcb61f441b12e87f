namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.ConfigurationPanels
{
    partial class FrmConfigurationFeatureMatching
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.chkUseSoundex = new System.Windows.Forms.CheckBox();
            this.chkSoundexCity = new System.Windows.Forms.CheckBox();
            this.chkSoundexName = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkUseSubstringMatching = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkRelaxPostArticle = new System.Windows.Forms.CheckBox();
            this.chkRelaxPreArticle = new System.Windows.Forms.CheckBox();
            this.chkUseAttributeRelaxation = new System.Windows.Forms.CheckBox();
            this.chkRelaxPostQualifier = new System.Windows.Forms.CheckBox();
            this.chkRelaxPreQualifier = new System.Windows.Forms.CheckBox();
            this.chkRelaxZip = new System.Windows.Forms.CheckBox();
            this.chkRelaxState = new System.Windows.Forms.CheckBox();
            this.chkRelaxCity = new System.Windows.Forms.CheckBox();
            this.chkRelaxPostDirectional = new System.Windows.Forms.CheckBox();
            this.chkRelaxSuffix = new System.Windows.Forms.CheckBox();
            this.chkRelaxName = new System.Windows.Forms.CheckBox();
            this.chkRelaxPreDirectional = new System.Windows.Forms.CheckBox();
            this.chkRelaxNumber = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnSetDefaults = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label31 = new System.Windows.Forms.Label();
            this.txtWeightPostArticle = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.txtWeightPreArticle = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.txtWeightState = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.txtWeightPostQualifier = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.txtWeightPreQualifier = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.txtWeightPreType = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtWeightPreDirectional = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtWeightName = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtWeightPostDirectional = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtWeightSuffix = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtWeightCity = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtWeightZip = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkShouldAllowNearbyMatches = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.txtWeightNumber = new System.Windows.Forms.TextBox();
            this.txtMaxBlocksAway = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.txtWeightNumberParity = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtMinimumMatchScore = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.chkShouldUseStreetFullnameAlias = new System.Windows.Forms.CheckBox();
            this.groupBox8.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.chkUseSoundex);
            this.groupBox8.Controls.Add(this.chkSoundexCity);
            this.groupBox8.Controls.Add(this.chkSoundexName);
            this.groupBox8.Location = new System.Drawing.Point(12, 291);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(209, 103);
            this.groupBox8.TabIndex = 74;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Soundex Matching";
            // 
            // chkUseSoundex
            // 
            this.chkUseSoundex.AutoSize = true;
            this.chkUseSoundex.Checked = true;
            this.chkUseSoundex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseSoundex.Location = new System.Drawing.Point(8, 19);
            this.chkUseSoundex.Name = "chkUseSoundex";
            this.chkUseSoundex.Size = new System.Drawing.Size(137, 17);
            this.chkUseSoundex.TabIndex = 77;
            this.chkUseSoundex.Text = "Use Soundex Matching";
            this.chkUseSoundex.UseVisualStyleBackColor = true;
            // 
            // chkSoundexCity
            // 
            this.chkSoundexCity.AutoSize = true;
            this.chkSoundexCity.Location = new System.Drawing.Point(26, 65);
            this.chkSoundexCity.Name = "chkSoundexCity";
            this.chkSoundexCity.Size = new System.Drawing.Size(43, 17);
            this.chkSoundexCity.TabIndex = 76;
            this.chkSoundexCity.Text = "City";
            this.chkSoundexCity.UseVisualStyleBackColor = true;
            // 
            // chkSoundexName
            // 
            this.chkSoundexName.AutoSize = true;
            this.chkSoundexName.Checked = true;
            this.chkSoundexName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSoundexName.Location = new System.Drawing.Point(26, 42);
            this.chkSoundexName.Name = "chkSoundexName";
            this.chkSoundexName.Size = new System.Drawing.Size(54, 17);
            this.chkSoundexName.TabIndex = 75;
            this.chkSoundexName.Text = "Name";
            this.chkSoundexName.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkUseSubstringMatching);
            this.groupBox2.Location = new System.Drawing.Point(12, 236);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(209, 49);
            this.groupBox2.TabIndex = 73;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Substring Matching";
            // 
            // chkUseSubstringMatching
            // 
            this.chkUseSubstringMatching.AutoSize = true;
            this.chkUseSubstringMatching.Checked = true;
            this.chkUseSubstringMatching.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseSubstringMatching.Location = new System.Drawing.Point(8, 19);
            this.chkUseSubstringMatching.Name = "chkUseSubstringMatching";
            this.chkUseSubstringMatching.Size = new System.Drawing.Size(139, 17);
            this.chkUseSubstringMatching.TabIndex = 78;
            this.chkUseSubstringMatching.Text = "Use Substring Matching";
            this.chkUseSubstringMatching.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkRelaxPostArticle);
            this.groupBox1.Controls.Add(this.chkRelaxPreArticle);
            this.groupBox1.Controls.Add(this.chkUseAttributeRelaxation);
            this.groupBox1.Controls.Add(this.chkRelaxPostQualifier);
            this.groupBox1.Controls.Add(this.chkRelaxPreQualifier);
            this.groupBox1.Controls.Add(this.chkRelaxZip);
            this.groupBox1.Controls.Add(this.chkRelaxState);
            this.groupBox1.Controls.Add(this.chkRelaxCity);
            this.groupBox1.Controls.Add(this.chkRelaxPostDirectional);
            this.groupBox1.Controls.Add(this.chkRelaxSuffix);
            this.groupBox1.Controls.Add(this.chkRelaxName);
            this.groupBox1.Controls.Add(this.chkRelaxPreDirectional);
            this.groupBox1.Controls.Add(this.chkRelaxNumber);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(209, 224);
            this.groupBox1.TabIndex = 72;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Attribute Relaxation";
            // 
            // chkRelaxPostArticle
            // 
            this.chkRelaxPostArticle.AutoSize = true;
            this.chkRelaxPostArticle.Checked = true;
            this.chkRelaxPostArticle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRelaxPostArticle.Location = new System.Drawing.Point(26, 125);
            this.chkRelaxPostArticle.Name = "chkRelaxPostArticle";
            this.chkRelaxPostArticle.Size = new System.Drawing.Size(76, 17);
            this.chkRelaxPostArticle.TabIndex = 81;
            this.chkRelaxPostArticle.Text = "PostArticle";
            this.chkRelaxPostArticle.UseVisualStyleBackColor = true;
            // 
            // chkRelaxPreArticle
            // 
            this.chkRelaxPreArticle.AutoSize = true;
            this.chkRelaxPreArticle.Checked = true;
            this.chkRelaxPreArticle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRelaxPreArticle.Location = new System.Drawing.Point(26, 91);
            this.chkRelaxPreArticle.Name = "chkRelaxPreArticle";
            this.chkRelaxPreArticle.Size = new System.Drawing.Size(71, 17);
            this.chkRelaxPreArticle.TabIndex = 80;
            this.chkRelaxPreArticle.Text = "PreArticle";
            this.chkRelaxPreArticle.UseVisualStyleBackColor = true;
            // 
            // chkUseAttributeRelaxation
            // 
            this.chkUseAttributeRelaxation.AutoSize = true;
            this.chkUseAttributeRelaxation.Checked = true;
            this.chkUseAttributeRelaxation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseAttributeRelaxation.Location = new System.Drawing.Point(8, 19);
            this.chkUseAttributeRelaxation.Name = "chkUseAttributeRelaxation";
            this.chkUseAttributeRelaxation.Size = new System.Drawing.Size(140, 17);
            this.chkUseAttributeRelaxation.TabIndex = 79;
            this.chkUseAttributeRelaxation.Text = "Use Attribute Relaxation";
            this.chkUseAttributeRelaxation.UseVisualStyleBackColor = true;
            // 
            // chkRelaxPostQualifier
            // 
            this.chkRelaxPostQualifier.AutoSize = true;
            this.chkRelaxPostQualifier.Checked = true;
            this.chkRelaxPostQualifier.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRelaxPostQualifier.Location = new System.Drawing.Point(26, 141);
            this.chkRelaxPostQualifier.Name = "chkRelaxPostQualifier";
            this.chkRelaxPostQualifier.Size = new System.Drawing.Size(85, 17);
            this.chkRelaxPostQualifier.TabIndex = 78;
            this.chkRelaxPostQualifier.Text = "PostQualifier";
            this.chkRelaxPostQualifier.UseVisualStyleBackColor = true;
            // 
            // chkRelaxPreQualifier
            // 
            this.chkRelaxPreQualifier.AutoSize = true;
            this.chkRelaxPreQualifier.Checked = true;
            this.chkRelaxPreQualifier.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRelaxPreQualifier.Location = new System.Drawing.Point(26, 74);
            this.chkRelaxPreQualifier.Name = "chkRelaxPreQualifier";
            this.chkRelaxPreQualifier.Size = new System.Drawing.Size(80, 17);
            this.chkRelaxPreQualifier.TabIndex = 77;
            this.chkRelaxPreQualifier.Text = "PreQualifier";
            this.chkRelaxPreQualifier.UseVisualStyleBackColor = true;
            // 
            // chkRelaxZip
            // 
            this.chkRelaxZip.AutoSize = true;
            this.chkRelaxZip.Checked = true;
            this.chkRelaxZip.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRelaxZip.Location = new System.Drawing.Point(139, 58);
            this.chkRelaxZip.Name = "chkRelaxZip";
            this.chkRelaxZip.Size = new System.Drawing.Size(41, 17);
            this.chkRelaxZip.TabIndex = 76;
            this.chkRelaxZip.Text = "Zip";
            this.chkRelaxZip.UseVisualStyleBackColor = true;
            // 
            // chkRelaxState
            // 
            this.chkRelaxState.AutoSize = true;
            this.chkRelaxState.Enabled = false;
            this.chkRelaxState.Location = new System.Drawing.Point(139, 74);
            this.chkRelaxState.Name = "chkRelaxState";
            this.chkRelaxState.Size = new System.Drawing.Size(51, 17);
            this.chkRelaxState.TabIndex = 75;
            this.chkRelaxState.Text = "State";
            this.chkRelaxState.UseVisualStyleBackColor = true;
            // 
            // chkRelaxCity
            // 
            this.chkRelaxCity.AutoSize = true;
            this.chkRelaxCity.Checked = true;
            this.chkRelaxCity.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRelaxCity.Location = new System.Drawing.Point(139, 42);
            this.chkRelaxCity.Name = "chkRelaxCity";
            this.chkRelaxCity.Size = new System.Drawing.Size(43, 17);
            this.chkRelaxCity.TabIndex = 74;
            this.chkRelaxCity.Text = "City";
            this.chkRelaxCity.UseVisualStyleBackColor = true;
            // 
            // chkRelaxPostDirectional
            // 
            this.chkRelaxPostDirectional.AutoSize = true;
            this.chkRelaxPostDirectional.Checked = true;
            this.chkRelaxPostDirectional.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRelaxPostDirectional.Location = new System.Drawing.Point(26, 173);
            this.chkRelaxPostDirectional.Name = "chkRelaxPostDirectional";
            this.chkRelaxPostDirectional.Size = new System.Drawing.Size(97, 17);
            this.chkRelaxPostDirectional.TabIndex = 73;
            this.chkRelaxPostDirectional.Text = "PostDirectional";
            this.chkRelaxPostDirectional.UseVisualStyleBackColor = true;
            // 
            // chkRelaxSuffix
            // 
            this.chkRelaxSuffix.AutoSize = true;
            this.chkRelaxSuffix.Checked = true;
            this.chkRelaxSuffix.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRelaxSuffix.Location = new System.Drawing.Point(26, 157);
            this.chkRelaxSuffix.Name = "chkRelaxSuffix";
            this.chkRelaxSuffix.Size = new System.Drawing.Size(52, 17);
            this.chkRelaxSuffix.TabIndex = 72;
            this.chkRelaxSuffix.Text = "Suffix";
            this.chkRelaxSuffix.UseVisualStyleBackColor = true;
            // 
            // chkRelaxName
            // 
            this.chkRelaxName.AutoSize = true;
            this.chkRelaxName.Checked = true;
            this.chkRelaxName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRelaxName.Location = new System.Drawing.Point(26, 108);
            this.chkRelaxName.Name = "chkRelaxName";
            this.chkRelaxName.Size = new System.Drawing.Size(54, 17);
            this.chkRelaxName.TabIndex = 71;
            this.chkRelaxName.Text = "Name";
            this.chkRelaxName.UseVisualStyleBackColor = true;
            // 
            // chkRelaxPreDirectional
            // 
            this.chkRelaxPreDirectional.AutoSize = true;
            this.chkRelaxPreDirectional.Checked = true;
            this.chkRelaxPreDirectional.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRelaxPreDirectional.Location = new System.Drawing.Point(26, 58);
            this.chkRelaxPreDirectional.Name = "chkRelaxPreDirectional";
            this.chkRelaxPreDirectional.Size = new System.Drawing.Size(92, 17);
            this.chkRelaxPreDirectional.TabIndex = 70;
            this.chkRelaxPreDirectional.Text = "PreDirectional";
            this.chkRelaxPreDirectional.UseVisualStyleBackColor = true;
            // 
            // chkRelaxNumber
            // 
            this.chkRelaxNumber.AutoSize = true;
            this.chkRelaxNumber.Enabled = false;
            this.chkRelaxNumber.Location = new System.Drawing.Point(26, 42);
            this.chkRelaxNumber.Name = "chkRelaxNumber";
            this.chkRelaxNumber.Size = new System.Drawing.Size(63, 17);
            this.chkRelaxNumber.TabIndex = 69;
            this.chkRelaxNumber.Text = "Number";
            this.chkRelaxNumber.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnSetDefaults);
            this.groupBox3.Controls.Add(this.groupBox5);
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.txtMinimumMatchScore);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Location = new System.Drawing.Point(231, 19);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(258, 486);
            this.groupBox3.TabIndex = 75;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Non-Match Penalty Weights";
            // 
            // btnSetDefaults
            // 
            this.btnSetDefaults.Location = new System.Drawing.Point(18, 457);
            this.btnSetDefaults.Name = "btnSetDefaults";
            this.btnSetDefaults.Size = new System.Drawing.Size(75, 23);
            this.btnSetDefaults.TabIndex = 80;
            this.btnSetDefaults.Text = "Defaults";
            this.btnSetDefaults.UseVisualStyleBackColor = true;
            this.btnSetDefaults.Click += new System.EventHandler(this.btnSetDefaults_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label31);
            this.groupBox5.Controls.Add(this.txtWeightPostArticle);
            this.groupBox5.Controls.Add(this.label32);
            this.groupBox5.Controls.Add(this.label29);
            this.groupBox5.Controls.Add(this.txtWeightPreArticle);
            this.groupBox5.Controls.Add(this.label30);
            this.groupBox5.Controls.Add(this.label27);
            this.groupBox5.Controls.Add(this.label28);
            this.groupBox5.Controls.Add(this.txtWeightState);
            this.groupBox5.Controls.Add(this.label25);
            this.groupBox5.Controls.Add(this.txtWeightPostQualifier);
            this.groupBox5.Controls.Add(this.label26);
            this.groupBox5.Controls.Add(this.label23);
            this.groupBox5.Controls.Add(this.txtWeightPreQualifier);
            this.groupBox5.Controls.Add(this.label24);
            this.groupBox5.Controls.Add(this.label21);
            this.groupBox5.Controls.Add(this.txtWeightPreType);
            this.groupBox5.Controls.Add(this.label22);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.txtWeightPreDirectional);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.txtWeightName);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.label11);
            this.groupBox5.Controls.Add(this.txtWeightPostDirectional);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.txtWeightSuffix);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.txtWeightCity);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.txtWeightZip);
            this.groupBox5.Location = new System.Drawing.Point(18, 58);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(234, 268);
            this.groupBox5.TabIndex = 79;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Address Components";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(41, 122);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(57, 13);
            this.label31.TabIndex = 35;
            this.label31.Text = "PostArticle";
            // 
            // txtWeightPostArticle
            // 
            this.txtWeightPostArticle.Location = new System.Drawing.Point(104, 119);
            this.txtWeightPostArticle.Name = "txtWeightPostArticle";
            this.txtWeightPostArticle.Size = new System.Drawing.Size(66, 20);
            this.txtWeightPostArticle.TabIndex = 36;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(176, 122);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(40, 13);
            this.label32.TabIndex = 37;
            this.label32.Text = "0 - 100";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(46, 82);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(52, 13);
            this.label29.TabIndex = 32;
            this.label29.Text = "PreArticle";
            // 
            // txtWeightPreArticle
            // 
            this.txtWeightPreArticle.Location = new System.Drawing.Point(104, 79);
            this.txtWeightPreArticle.Name = "txtWeightPreArticle";
            this.txtWeightPreArticle.Size = new System.Drawing.Size(66, 20);
            this.txtWeightPreArticle.TabIndex = 33;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(176, 82);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(40, 13);
            this.label30.TabIndex = 34;
            this.label30.Text = "0 - 100";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(176, 242);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(40, 13);
            this.label27.TabIndex = 31;
            this.label27.Text = "0 - 100";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(65, 242);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(32, 13);
            this.label28.TabIndex = 29;
            this.label28.Text = "State";
            // 
            // txtWeightState
            // 
            this.txtWeightState.Location = new System.Drawing.Point(104, 239);
            this.txtWeightState.Name = "txtWeightState";
            this.txtWeightState.Size = new System.Drawing.Size(66, 20);
            this.txtWeightState.TabIndex = 30;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(32, 142);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(66, 13);
            this.label25.TabIndex = 26;
            this.label25.Text = "PostQualifier";
            // 
            // txtWeightPostQualifier
            // 
            this.txtWeightPostQualifier.Location = new System.Drawing.Point(104, 139);
            this.txtWeightPostQualifier.Name = "txtWeightPostQualifier";
            this.txtWeightPostQualifier.Size = new System.Drawing.Size(66, 20);
            this.txtWeightPostQualifier.TabIndex = 27;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(176, 142);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(40, 13);
            this.label26.TabIndex = 28;
            this.label26.Text = "0 - 100";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(37, 63);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(61, 13);
            this.label23.TabIndex = 23;
            this.label23.Text = "PreQualifier";
            // 
            // txtWeightPreQualifier
            // 
            this.txtWeightPreQualifier.Location = new System.Drawing.Point(104, 59);
            this.txtWeightPreQualifier.Name = "txtWeightPreQualifier";
            this.txtWeightPreQualifier.Size = new System.Drawing.Size(66, 20);
            this.txtWeightPreQualifier.TabIndex = 24;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(176, 62);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(40, 13);
            this.label24.TabIndex = 25;
            this.label24.Text = "0 - 100";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(51, 42);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(47, 13);
            this.label21.TabIndex = 20;
            this.label21.Text = "PreType";
            // 
            // txtWeightPreType
            // 
            this.txtWeightPreType.Location = new System.Drawing.Point(104, 39);
            this.txtWeightPreType.Name = "txtWeightPreType";
            this.txtWeightPreType.Size = new System.Drawing.Size(66, 20);
            this.txtWeightPreType.TabIndex = 21;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(176, 42);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(40, 13);
            this.label22.TabIndex = 22;
            this.label22.Text = "0 - 100";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "PreDirectional";
            // 
            // txtWeightPreDirectional
            // 
            this.txtWeightPreDirectional.Location = new System.Drawing.Point(104, 19);
            this.txtWeightPreDirectional.Name = "txtWeightPreDirectional";
            this.txtWeightPreDirectional.Size = new System.Drawing.Size(66, 20);
            this.txtWeightPreDirectional.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(63, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Name";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(176, 222);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(40, 13);
            this.label13.TabIndex = 19;
            this.label13.Text = "0 - 100";
            // 
            // txtWeightName
            // 
            this.txtWeightName.Location = new System.Drawing.Point(104, 99);
            this.txtWeightName.Name = "txtWeightName";
            this.txtWeightName.Size = new System.Drawing.Size(66, 20);
            this.txtWeightName.TabIndex = 3;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(176, 202);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(40, 13);
            this.label12.TabIndex = 18;
            this.label12.Text = "0 - 100";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 162);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "PostDirectional";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(176, 182);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(40, 13);
            this.label11.TabIndex = 17;
            this.label11.Text = "0 - 100";
            // 
            // txtWeightPostDirectional
            // 
            this.txtWeightPostDirectional.Location = new System.Drawing.Point(104, 159);
            this.txtWeightPostDirectional.Name = "txtWeightPostDirectional";
            this.txtWeightPostDirectional.Size = new System.Drawing.Size(66, 20);
            this.txtWeightPostDirectional.TabIndex = 5;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(176, 162);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(40, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "0 - 100";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(65, 182);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Suffix";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(176, 102);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(40, 13);
            this.label9.TabIndex = 15;
            this.label9.Text = "0 - 100";
            // 
            // txtWeightSuffix
            // 
            this.txtWeightSuffix.Location = new System.Drawing.Point(104, 179);
            this.txtWeightSuffix.Name = "txtWeightSuffix";
            this.txtWeightSuffix.Size = new System.Drawing.Size(66, 20);
            this.txtWeightSuffix.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(176, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "0 - 100";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(74, 202);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(24, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "City";
            // 
            // txtWeightCity
            // 
            this.txtWeightCity.Location = new System.Drawing.Point(104, 199);
            this.txtWeightCity.Name = "txtWeightCity";
            this.txtWeightCity.Size = new System.Drawing.Size(66, 20);
            this.txtWeightCity.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(76, 222);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(22, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Zip";
            // 
            // txtWeightZip
            // 
            this.txtWeightZip.Location = new System.Drawing.Point(104, 219);
            this.txtWeightZip.Name = "txtWeightZip";
            this.txtWeightZip.Size = new System.Drawing.Size(66, 20);
            this.txtWeightZip.TabIndex = 11;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkShouldAllowNearbyMatches);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Controls.Add(this.txtWeightNumber);
            this.groupBox4.Controls.Add(this.txtMaxBlocksAway);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.label20);
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.txtWeightNumberParity);
            this.groupBox4.Location = new System.Drawing.Point(18, 332);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(234, 119);
            this.groupBox4.TabIndex = 78;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Non-Match Options";
            // 
            // chkShouldAllowNearbyMatches
            // 
            this.chkShouldAllowNearbyMatches.AutoSize = true;
            this.chkShouldAllowNearbyMatches.Checked = true;
            this.chkShouldAllowNearbyMatches.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShouldAllowNearbyMatches.Location = new System.Drawing.Point(41, 19);
            this.chkShouldAllowNearbyMatches.Name = "chkShouldAllowNearbyMatches";
            this.chkShouldAllowNearbyMatches.Size = new System.Drawing.Size(129, 17);
            this.chkShouldAllowNearbyMatches.TabIndex = 77;
            this.chkShouldAllowNearbyMatches.Text = "Allow nearby matches";
            this.chkShouldAllowNearbyMatches.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(54, 45);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(44, 13);
            this.label16.TabIndex = 21;
            this.label16.Text = "Number";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(176, 85);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(40, 13);
            this.label19.TabIndex = 29;
            this.label19.Text = "0 - 100";
            // 
            // txtWeightNumber
            // 
            this.txtWeightNumber.Location = new System.Drawing.Point(104, 42);
            this.txtWeightNumber.Name = "txtWeightNumber";
            this.txtWeightNumber.Size = new System.Drawing.Size(66, 20);
            this.txtWeightNumber.TabIndex = 22;
            // 
            // txtMaxBlocksAway
            // 
            this.txtMaxBlocksAway.Location = new System.Drawing.Point(104, 82);
            this.txtMaxBlocksAway.Name = "txtMaxBlocksAway";
            this.txtMaxBlocksAway.Size = new System.Drawing.Size(66, 20);
            this.txtMaxBlocksAway.TabIndex = 28;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(176, 45);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(40, 13);
            this.label15.TabIndex = 23;
            this.label15.Text = "0 - 100";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(7, 85);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(91, 13);
            this.label20.TabIndex = 27;
            this.label20.Text = "Max Blocks Away";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(65, 65);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(33, 13);
            this.label18.TabIndex = 24;
            this.label18.Text = "Parity";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(176, 65);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(40, 13);
            this.label17.TabIndex = 26;
            this.label17.Text = "0 - 100";
            // 
            // txtWeightNumberParity
            // 
            this.txtWeightNumberParity.Location = new System.Drawing.Point(104, 62);
            this.txtWeightNumberParity.Name = "txtWeightNumberParity";
            this.txtWeightNumberParity.Size = new System.Drawing.Size(66, 20);
            this.txtWeightNumberParity.TabIndex = 25;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(194, 35);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(40, 13);
            this.label14.TabIndex = 20;
            this.label14.Text = "0 - 100";
            // 
            // txtMinimumMatchScore
            // 
            this.txtMinimumMatchScore.Location = new System.Drawing.Point(122, 32);
            this.txtMinimumMatchScore.Name = "txtMinimumMatchScore";
            this.txtMinimumMatchScore.Size = new System.Drawing.Size(66, 20);
            this.txtMinimumMatchScore.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(37, 35);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(79, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Minimum Score";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.chkShouldUseStreetFullnameAlias);
            this.groupBox6.Location = new System.Drawing.Point(12, 400);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(209, 103);
            this.groupBox6.TabIndex = 76;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Alias Attributes";
            // 
            // chkShouldUseStreetFullnameAlias
            // 
            this.chkShouldUseStreetFullnameAlias.AutoSize = true;
            this.chkShouldUseStreetFullnameAlias.Checked = true;
            this.chkShouldUseStreetFullnameAlias.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShouldUseStreetFullnameAlias.Location = new System.Drawing.Point(8, 19);
            this.chkShouldUseStreetFullnameAlias.Name = "chkShouldUseStreetFullnameAlias";
            this.chkShouldUseStreetFullnameAlias.Size = new System.Drawing.Size(157, 17);
            this.chkShouldUseStreetFullnameAlias.TabIndex = 77;
            this.chkShouldUseStreetFullnameAlias.Text = "Use Street Fullname Aliases";
            this.chkShouldUseStreetFullnameAlias.UseVisualStyleBackColor = true;
            // 
            // FrmConfigurationFeatureMatching
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 517);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmConfigurationFeatureMatching";
            this.Load += new System.EventHandler(this.FrmConfigurationFeatureMatching_Load);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.CheckBox chkSoundexCity;
        private System.Windows.Forms.CheckBox chkSoundexName;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkRelaxZip;
        private System.Windows.Forms.CheckBox chkRelaxState;
        private System.Windows.Forms.CheckBox chkRelaxCity;
        private System.Windows.Forms.CheckBox chkRelaxPostDirectional;
        private System.Windows.Forms.CheckBox chkRelaxSuffix;
        private System.Windows.Forms.CheckBox chkRelaxName;
        private System.Windows.Forms.CheckBox chkRelaxPreDirectional;
        private System.Windows.Forms.CheckBox chkRelaxNumber;
        private System.Windows.Forms.CheckBox chkRelaxPostQualifier;
        private System.Windows.Forms.CheckBox chkRelaxPreQualifier;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtWeightSuffix;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtWeightPostDirectional;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtWeightName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtWeightPreDirectional;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMinimumMatchScore;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtWeightZip;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtWeightCity;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkUseSoundex;
        private System.Windows.Forms.CheckBox chkUseSubstringMatching;
        private System.Windows.Forms.CheckBox chkUseAttributeRelaxation;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox chkShouldAllowNearbyMatches;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtWeightNumber;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtMaxBlocksAway;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtWeightNumberParity;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnSetDefaults;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox txtWeightPostQualifier;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtWeightPreQualifier;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtWeightPreType;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox txtWeightState;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox chkShouldUseStreetFullnameAlias;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox txtWeightPostArticle;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox txtWeightPreArticle;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.CheckBox chkRelaxPreArticle;
        private System.Windows.Forms.CheckBox chkRelaxPostArticle;
    }
}
