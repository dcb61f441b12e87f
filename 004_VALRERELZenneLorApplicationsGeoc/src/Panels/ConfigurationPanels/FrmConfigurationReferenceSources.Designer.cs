namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.ConfigurationPanels
{
    partial class FrmConfigurationReferenceSources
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
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkRefernceUSPSTigerZipPlus4 = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkRefernceCensus2000Counties = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2000SubRegions = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2000MinorCivilDivisions = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2000Places = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2000ZCTAs = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2008States = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2008Counties = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2008SubRegions = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2008ConsolidatedCities = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2008Places = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2008ZCTA = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkRefernceNavteq2008 = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2005TigerLines = new System.Windows.Forms.CheckBox();
            this.chkRefernceESRIStreetMapsNorthAmerica = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2008TigerLines = new System.Windows.Forms.CheckBox();
            this.chkRefernceCensus2010TigerLines = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkRefernceBoundarySolutionsParcelCentroids = new System.Windows.Forms.CheckBox();
            this.chkRefernceLocalParcelCentroids = new System.Windows.Forms.CheckBox();
            this.chkRefernceLocalParcelGeometries = new System.Windows.Forms.CheckBox();
            this.txtDynamicRefrencesFolder = new System.Windows.Forms.TextBox();
            this.chkDynamicReference = new System.Windows.Forms.CheckBox();
            this.btnDynamicRefFolder = new System.Windows.Forms.Button();
            this.rdoReferenceSourcesList = new System.Windows.Forms.RadioButton();
            this.rdoReferenceSourcesAll = new System.Windows.Forms.RadioButton();
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.chkRefernceNavteq2012 = new System.Windows.Forms.CheckBox();
            this.groupBox17.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.groupBox4);
            this.groupBox17.Controls.Add(this.groupBox3);
            this.groupBox17.Controls.Add(this.groupBox2);
            this.groupBox17.Controls.Add(this.groupBox1);
            this.groupBox17.Controls.Add(this.txtDynamicRefrencesFolder);
            this.groupBox17.Controls.Add(this.chkDynamicReference);
            this.groupBox17.Controls.Add(this.btnDynamicRefFolder);
            this.groupBox17.Controls.Add(this.rdoReferenceSourcesList);
            this.groupBox17.Controls.Add(this.rdoReferenceSourcesAll);
            this.groupBox17.Location = new System.Drawing.Point(12, 12);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(410, 356);
            this.groupBox17.TabIndex = 71;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "Reference Data Sources";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkRefernceUSPSTigerZipPlus4);
            this.groupBox4.Location = new System.Drawing.Point(6, 144);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(186, 56);
            this.groupBox4.TabIndex = 98;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "ZIP+4";
            // 
            // chkRefernceUSPSTigerZipPlus4
            // 
            this.chkRefernceUSPSTigerZipPlus4.AutoSize = true;
            this.chkRefernceUSPSTigerZipPlus4.Checked = true;
            this.chkRefernceUSPSTigerZipPlus4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceUSPSTigerZipPlus4.Location = new System.Drawing.Point(6, 19);
            this.chkRefernceUSPSTigerZipPlus4.Name = "chkRefernceUSPSTigerZipPlus4";
            this.chkRefernceUSPSTigerZipPlus4.Size = new System.Drawing.Size(120, 17);
            this.chkRefernceUSPSTigerZipPlus4.TabIndex = 73;
            this.chkRefernceUSPSTigerZipPlus4.Text = "USPS Tiger/Zip5+4";
            this.chkRefernceUSPSTigerZipPlus4.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkRefernceCensus2000Counties);
            this.groupBox3.Controls.Add(this.chkRefernceCensus2000SubRegions);
            this.groupBox3.Controls.Add(this.chkRefernceCensus2000MinorCivilDivisions);
            this.groupBox3.Controls.Add(this.chkRefernceCensus2000Places);
            this.groupBox3.Controls.Add(this.chkRefernceCensus2000ZCTAs);
            this.groupBox3.Controls.Add(this.chkRefernceCensus2008States);
            this.groupBox3.Controls.Add(this.chkRefernceCensus2008Counties);
            this.groupBox3.Controls.Add(this.chkRefernceCensus2008SubRegions);
            this.groupBox3.Controls.Add(this.chkRefernceCensus2008ConsolidatedCities);
            this.groupBox3.Controls.Add(this.chkRefernceCensus2008Places);
            this.groupBox3.Controls.Add(this.chkRefernceCensus2008ZCTA);
            this.groupBox3.Location = new System.Drawing.Point(6, 206);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(398, 116);
            this.groupBox3.TabIndex = 97;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Admin Areas";
            // 
            // chkRefernceCensus2000Counties
            // 
            this.chkRefernceCensus2000Counties.AutoSize = true;
            this.chkRefernceCensus2000Counties.Checked = true;
            this.chkRefernceCensus2000Counties.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2000Counties.Location = new System.Drawing.Point(6, 79);
            this.chkRefernceCensus2000Counties.Name = "chkRefernceCensus2000Counties";
            this.chkRefernceCensus2000Counties.Size = new System.Drawing.Size(132, 17);
            this.chkRefernceCensus2000Counties.TabIndex = 78;
            this.chkRefernceCensus2000Counties.Text = "Census 2000 Counties";
            this.chkRefernceCensus2000Counties.UseVisualStyleBackColor = true;
            // 
            // chkRefernceCensus2000SubRegions
            // 
            this.chkRefernceCensus2000SubRegions.AutoSize = true;
            this.chkRefernceCensus2000SubRegions.Checked = true;
            this.chkRefernceCensus2000SubRegions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2000SubRegions.Location = new System.Drawing.Point(6, 64);
            this.chkRefernceCensus2000SubRegions.Name = "chkRefernceCensus2000SubRegions";
            this.chkRefernceCensus2000SubRegions.Size = new System.Drawing.Size(180, 17);
            this.chkRefernceCensus2000SubRegions.TabIndex = 77;
            this.chkRefernceCensus2000SubRegions.Text = "Census 2000 County Subregions";
            this.chkRefernceCensus2000SubRegions.UseVisualStyleBackColor = true;
            // 
            // chkRefernceCensus2000MinorCivilDivisions
            // 
            this.chkRefernceCensus2000MinorCivilDivisions.AutoSize = true;
            this.chkRefernceCensus2000MinorCivilDivisions.Checked = true;
            this.chkRefernceCensus2000MinorCivilDivisions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2000MinorCivilDivisions.Location = new System.Drawing.Point(6, 49);
            this.chkRefernceCensus2000MinorCivilDivisions.Name = "chkRefernceCensus2000MinorCivilDivisions";
            this.chkRefernceCensus2000MinorCivilDivisions.Size = new System.Drawing.Size(120, 17);
            this.chkRefernceCensus2000MinorCivilDivisions.TabIndex = 76;
            this.chkRefernceCensus2000MinorCivilDivisions.Text = "Census 2000 MCDs";
            this.chkRefernceCensus2000MinorCivilDivisions.UseVisualStyleBackColor = true;
            // 
            // chkRefernceCensus2000Places
            // 
            this.chkRefernceCensus2000Places.AutoSize = true;
            this.chkRefernceCensus2000Places.Checked = true;
            this.chkRefernceCensus2000Places.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2000Places.Location = new System.Drawing.Point(6, 34);
            this.chkRefernceCensus2000Places.Name = "chkRefernceCensus2000Places";
            this.chkRefernceCensus2000Places.Size = new System.Drawing.Size(123, 17);
            this.chkRefernceCensus2000Places.TabIndex = 75;
            this.chkRefernceCensus2000Places.Text = "Census 2000 Places";
            this.chkRefernceCensus2000Places.UseVisualStyleBackColor = true;
            // 
            // chkRefernceCensus2000ZCTAs
            // 
            this.chkRefernceCensus2000ZCTAs.AutoSize = true;
            this.chkRefernceCensus2000ZCTAs.Checked = true;
            this.chkRefernceCensus2000ZCTAs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2000ZCTAs.Location = new System.Drawing.Point(6, 19);
            this.chkRefernceCensus2000ZCTAs.Name = "chkRefernceCensus2000ZCTAs";
            this.chkRefernceCensus2000ZCTAs.Size = new System.Drawing.Size(119, 17);
            this.chkRefernceCensus2000ZCTAs.TabIndex = 74;
            this.chkRefernceCensus2000ZCTAs.Text = "Census 2000 ZCTA";
            this.chkRefernceCensus2000ZCTAs.UseVisualStyleBackColor = true;
            // 
            // chkRefernceCensus2008States
            // 
            this.chkRefernceCensus2008States.AutoSize = true;
            this.chkRefernceCensus2008States.Checked = true;
            this.chkRefernceCensus2008States.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2008States.Location = new System.Drawing.Point(198, 94);
            this.chkRefernceCensus2008States.Name = "chkRefernceCensus2008States";
            this.chkRefernceCensus2008States.Size = new System.Drawing.Size(121, 17);
            this.chkRefernceCensus2008States.TabIndex = 88;
            this.chkRefernceCensus2008States.Text = "Census 2008 States";
            this.chkRefernceCensus2008States.UseVisualStyleBackColor = true;
            // 
            // chkRefernceCensus2008Counties
            // 
            this.chkRefernceCensus2008Counties.AutoSize = true;
            this.chkRefernceCensus2008Counties.Checked = true;
            this.chkRefernceCensus2008Counties.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2008Counties.Location = new System.Drawing.Point(198, 79);
            this.chkRefernceCensus2008Counties.Name = "chkRefernceCensus2008Counties";
            this.chkRefernceCensus2008Counties.Size = new System.Drawing.Size(132, 17);
            this.chkRefernceCensus2008Counties.TabIndex = 86;
            this.chkRefernceCensus2008Counties.Text = "Census 2008 Counties";
            this.chkRefernceCensus2008Counties.UseVisualStyleBackColor = true;
            // 
            // chkRefernceCensus2008SubRegions
            // 
            this.chkRefernceCensus2008SubRegions.AutoSize = true;
            this.chkRefernceCensus2008SubRegions.Checked = true;
            this.chkRefernceCensus2008SubRegions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2008SubRegions.Location = new System.Drawing.Point(198, 64);
            this.chkRefernceCensus2008SubRegions.Name = "chkRefernceCensus2008SubRegions";
            this.chkRefernceCensus2008SubRegions.Size = new System.Drawing.Size(180, 17);
            this.chkRefernceCensus2008SubRegions.TabIndex = 85;
            this.chkRefernceCensus2008SubRegions.Text = "Census 2008 County Subregions";
            this.chkRefernceCensus2008SubRegions.UseVisualStyleBackColor = true;
            // 
            // chkRefernceCensus2008ConsolidatedCities
            // 
            this.chkRefernceCensus2008ConsolidatedCities.AutoSize = true;
            this.chkRefernceCensus2008ConsolidatedCities.Checked = true;
            this.chkRefernceCensus2008ConsolidatedCities.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2008ConsolidatedCities.Location = new System.Drawing.Point(198, 49);
            this.chkRefernceCensus2008ConsolidatedCities.Name = "chkRefernceCensus2008ConsolidatedCities";
            this.chkRefernceCensus2008ConsolidatedCities.Size = new System.Drawing.Size(180, 17);
            this.chkRefernceCensus2008ConsolidatedCities.TabIndex = 87;
            this.chkRefernceCensus2008ConsolidatedCities.Text = "Census 2008 Consolidated Cities";
            this.chkRefernceCensus2008ConsolidatedCities.UseVisualStyleBackColor = true;
            // 
            // chkRefernceCensus2008Places
            // 
            this.chkRefernceCensus2008Places.AutoSize = true;
            this.chkRefernceCensus2008Places.Checked = true;
            this.chkRefernceCensus2008Places.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2008Places.Location = new System.Drawing.Point(198, 34);
            this.chkRefernceCensus2008Places.Name = "chkRefernceCensus2008Places";
            this.chkRefernceCensus2008Places.Size = new System.Drawing.Size(123, 17);
            this.chkRefernceCensus2008Places.TabIndex = 83;
            this.chkRefernceCensus2008Places.Text = "Census 2008 Places";
            this.chkRefernceCensus2008Places.UseVisualStyleBackColor = true;
            // 
            // chkRefernceCensus2008ZCTA
            // 
            this.chkRefernceCensus2008ZCTA.AutoSize = true;
            this.chkRefernceCensus2008ZCTA.Checked = true;
            this.chkRefernceCensus2008ZCTA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2008ZCTA.Location = new System.Drawing.Point(198, 19);
            this.chkRefernceCensus2008ZCTA.Name = "chkRefernceCensus2008ZCTA";
            this.chkRefernceCensus2008ZCTA.Size = new System.Drawing.Size(119, 17);
            this.chkRefernceCensus2008ZCTA.TabIndex = 82;
            this.chkRefernceCensus2008ZCTA.Text = "Census 2008 ZCTA";
            this.chkRefernceCensus2008ZCTA.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkRefernceNavteq2012);
            this.groupBox2.Controls.Add(this.chkRefernceNavteq2008);
            this.groupBox2.Controls.Add(this.chkRefernceCensus2005TigerLines);
            this.groupBox2.Controls.Add(this.chkRefernceESRIStreetMapsNorthAmerica);
            this.groupBox2.Controls.Add(this.chkRefernceCensus2008TigerLines);
            this.groupBox2.Controls.Add(this.chkRefernceCensus2010TigerLines);
            this.groupBox2.Location = new System.Drawing.Point(198, 65);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(206, 135);
            this.groupBox2.TabIndex = 96;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Streets";
            // 
            // chkRefernceNavteq2008
            // 
            this.chkRefernceNavteq2008.AutoSize = true;
            this.chkRefernceNavteq2008.Location = new System.Drawing.Point(6, 75);
            this.chkRefernceNavteq2008.Name = "chkRefernceNavteq2008";
            this.chkRefernceNavteq2008.Size = new System.Drawing.Size(88, 17);
            this.chkRefernceNavteq2008.TabIndex = 91;
            this.chkRefernceNavteq2008.Text = "Navteq 2008";
            this.chkRefernceNavteq2008.UseVisualStyleBackColor = true;
            this.chkRefernceNavteq2008.CheckedChanged += new System.EventHandler(this.chkRefernceNavteq2008_CheckedChanged);
            // 
            // chkRefernceCensus2005TigerLines
            // 
            this.chkRefernceCensus2005TigerLines.AutoSize = true;
            this.chkRefernceCensus2005TigerLines.Enabled = false;
            this.chkRefernceCensus2005TigerLines.Location = new System.Drawing.Point(6, 61);
            this.chkRefernceCensus2005TigerLines.Name = "chkRefernceCensus2005TigerLines";
            this.chkRefernceCensus2005TigerLines.Size = new System.Drawing.Size(145, 17);
            this.chkRefernceCensus2005TigerLines.TabIndex = 71;
            this.chkRefernceCensus2005TigerLines.Text = "Census Tiger/Lines 2005";
            this.chkRefernceCensus2005TigerLines.UseVisualStyleBackColor = true;
            // 
            // chkRefernceESRIStreetMapsNorthAmerica
            // 
            this.chkRefernceESRIStreetMapsNorthAmerica.AutoSize = true;
            this.chkRefernceESRIStreetMapsNorthAmerica.Enabled = false;
            this.chkRefernceESRIStreetMapsNorthAmerica.Location = new System.Drawing.Point(6, 47);
            this.chkRefernceESRIStreetMapsNorthAmerica.Name = "chkRefernceESRIStreetMapsNorthAmerica";
            this.chkRefernceESRIStreetMapsNorthAmerica.Size = new System.Drawing.Size(181, 17);
            this.chkRefernceESRIStreetMapsNorthAmerica.TabIndex = 89;
            this.chkRefernceESRIStreetMapsNorthAmerica.Text = "ESRI Street Maps North America";
            this.chkRefernceESRIStreetMapsNorthAmerica.UseVisualStyleBackColor = true;
            this.chkRefernceESRIStreetMapsNorthAmerica.CheckedChanged += new System.EventHandler(this.chkRefernceESRIStreetMapsNorthAmerica_CheckedChanged);
            // 
            // chkRefernceCensus2008TigerLines
            // 
            this.chkRefernceCensus2008TigerLines.AutoSize = true;
            this.chkRefernceCensus2008TigerLines.Checked = true;
            this.chkRefernceCensus2008TigerLines.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2008TigerLines.Location = new System.Drawing.Point(6, 33);
            this.chkRefernceCensus2008TigerLines.Name = "chkRefernceCensus2008TigerLines";
            this.chkRefernceCensus2008TigerLines.Size = new System.Drawing.Size(145, 17);
            this.chkRefernceCensus2008TigerLines.TabIndex = 72;
            this.chkRefernceCensus2008TigerLines.Text = "Census Tiger/Lines 2008";
            this.chkRefernceCensus2008TigerLines.UseVisualStyleBackColor = true;
            // 
            // chkRefernceCensus2010TigerLines
            // 
            this.chkRefernceCensus2010TigerLines.AutoSize = true;
            this.chkRefernceCensus2010TigerLines.Checked = true;
            this.chkRefernceCensus2010TigerLines.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceCensus2010TigerLines.Location = new System.Drawing.Point(6, 19);
            this.chkRefernceCensus2010TigerLines.Name = "chkRefernceCensus2010TigerLines";
            this.chkRefernceCensus2010TigerLines.Size = new System.Drawing.Size(145, 17);
            this.chkRefernceCensus2010TigerLines.TabIndex = 90;
            this.chkRefernceCensus2010TigerLines.Text = "Census Tiger/Lines 2010";
            this.chkRefernceCensus2010TigerLines.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkRefernceBoundarySolutionsParcelCentroids);
            this.groupBox1.Controls.Add(this.chkRefernceLocalParcelCentroids);
            this.groupBox1.Controls.Add(this.chkRefernceLocalParcelGeometries);
            this.groupBox1.Location = new System.Drawing.Point(6, 65);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(186, 73);
            this.groupBox1.TabIndex = 95;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Parcels";
            // 
            // chkRefernceBoundarySolutionsParcelCentroids
            // 
            this.chkRefernceBoundarySolutionsParcelCentroids.AutoSize = true;
            this.chkRefernceBoundarySolutionsParcelCentroids.Checked = true;
            this.chkRefernceBoundarySolutionsParcelCentroids.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceBoundarySolutionsParcelCentroids.Location = new System.Drawing.Point(6, 47);
            this.chkRefernceBoundarySolutionsParcelCentroids.Name = "chkRefernceBoundarySolutionsParcelCentroids";
            this.chkRefernceBoundarySolutionsParcelCentroids.Size = new System.Drawing.Size(154, 17);
            this.chkRefernceBoundarySolutionsParcelCentroids.TabIndex = 94;
            this.chkRefernceBoundarySolutionsParcelCentroids.Text = "National Parcel Geometries";
            this.chkRefernceBoundarySolutionsParcelCentroids.UseVisualStyleBackColor = true;
            // 
            // chkRefernceLocalParcelCentroids
            // 
            this.chkRefernceLocalParcelCentroids.AutoSize = true;
            this.chkRefernceLocalParcelCentroids.Checked = true;
            this.chkRefernceLocalParcelCentroids.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRefernceLocalParcelCentroids.Location = new System.Drawing.Point(6, 33);
            this.chkRefernceLocalParcelCentroids.Name = "chkRefernceLocalParcelCentroids";
            this.chkRefernceLocalParcelCentroids.Size = new System.Drawing.Size(132, 17);
            this.chkRefernceLocalParcelCentroids.TabIndex = 70;
            this.chkRefernceLocalParcelCentroids.Text = "Local Parcel Centroids";
            this.chkRefernceLocalParcelCentroids.UseVisualStyleBackColor = true;
            // 
            // chkRefernceLocalParcelGeometries
            // 
            this.chkRefernceLocalParcelGeometries.AutoSize = true;
            this.chkRefernceLocalParcelGeometries.Enabled = false;
            this.chkRefernceLocalParcelGeometries.Location = new System.Drawing.Point(6, 19);
            this.chkRefernceLocalParcelGeometries.Name = "chkRefernceLocalParcelGeometries";
            this.chkRefernceLocalParcelGeometries.Size = new System.Drawing.Size(141, 17);
            this.chkRefernceLocalParcelGeometries.TabIndex = 69;
            this.chkRefernceLocalParcelGeometries.Text = "Local Parcel Geometries";
            this.chkRefernceLocalParcelGeometries.UseVisualStyleBackColor = true;
            // 
            // txtDynamicRefrencesFolder
            // 
            this.txtDynamicRefrencesFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDynamicRefrencesFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtDynamicRefrencesFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.txtDynamicRefrencesFolder.Location = new System.Drawing.Point(157, 325);
            this.txtDynamicRefrencesFolder.Margin = new System.Windows.Forms.Padding(2);
            this.txtDynamicRefrencesFolder.Name = "txtDynamicRefrencesFolder";
            this.txtDynamicRefrencesFolder.ReadOnly = true;
            this.txtDynamicRefrencesFolder.Size = new System.Drawing.Size(219, 20);
            this.txtDynamicRefrencesFolder.TabIndex = 93;
            // 
            // chkDynamicReference
            // 
            this.chkDynamicReference.AutoSize = true;
            this.chkDynamicReference.Location = new System.Drawing.Point(5, 327);
            this.chkDynamicReference.Margin = new System.Windows.Forms.Padding(2);
            this.chkDynamicReference.Name = "chkDynamicReference";
            this.chkDynamicReference.Size = new System.Drawing.Size(151, 17);
            this.chkDynamicReference.TabIndex = 92;
            this.chkDynamicReference.Text = "Dynamic References from:";
            this.chkDynamicReference.UseVisualStyleBackColor = true;
            this.chkDynamicReference.CheckedChanged += new System.EventHandler(this.chkDynamicReference_CheckedChanged);
            // 
            // btnDynamicRefFolder
            // 
            this.btnDynamicRefFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDynamicRefFolder.Enabled = false;
            this.btnDynamicRefFolder.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnDynamicRefFolder.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnDynamicRefFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDynamicRefFolder.Location = new System.Drawing.Point(380, 325);
            this.btnDynamicRefFolder.Margin = new System.Windows.Forms.Padding(2);
            this.btnDynamicRefFolder.Name = "btnDynamicRefFolder";
            this.btnDynamicRefFolder.Size = new System.Drawing.Size(24, 19);
            this.btnDynamicRefFolder.TabIndex = 90;
            this.btnDynamicRefFolder.Text = ">";
            this.btnDynamicRefFolder.UseVisualStyleBackColor = true;
            this.btnDynamicRefFolder.Click += new System.EventHandler(this.btnDynamicRefFolder_Click);
            // 
            // rdoReferenceSourcesList
            // 
            this.rdoReferenceSourcesList.AutoSize = true;
            this.rdoReferenceSourcesList.Checked = true;
            this.rdoReferenceSourcesList.Location = new System.Drawing.Point(6, 34);
            this.rdoReferenceSourcesList.Name = "rdoReferenceSourcesList";
            this.rdoReferenceSourcesList.Size = new System.Drawing.Size(128, 17);
            this.rdoReferenceSourcesList.TabIndex = 67;
            this.rdoReferenceSourcesList.TabStop = true;
            this.rdoReferenceSourcesList.Text = "Only use the following";
            this.rdoReferenceSourcesList.UseVisualStyleBackColor = true;
            this.rdoReferenceSourcesList.CheckedChanged += new System.EventHandler(this.rdoReferenceSourcesList_CheckedChanged);
            // 
            // rdoReferenceSourcesAll
            // 
            this.rdoReferenceSourcesAll.AutoSize = true;
            this.rdoReferenceSourcesAll.Location = new System.Drawing.Point(6, 19);
            this.rdoReferenceSourcesAll.Name = "rdoReferenceSourcesAll";
            this.rdoReferenceSourcesAll.Size = new System.Drawing.Size(102, 17);
            this.rdoReferenceSourcesAll.TabIndex = 68;
            this.rdoReferenceSourcesAll.Text = "Use all available";
            this.rdoReferenceSourcesAll.UseVisualStyleBackColor = true;
            // 
            // folderBrowser
            // 
            this.folderBrowser.Description = "Folder containing all the XML files for available dynamic reference data";
            // 
            // chkRefernceNavteq2012
            // 
            this.chkRefernceNavteq2012.AutoSize = true;
            this.chkRefernceNavteq2012.Location = new System.Drawing.Point(6, 89);
            this.chkRefernceNavteq2012.Name = "chkRefernceNavteq2012";
            this.chkRefernceNavteq2012.Size = new System.Drawing.Size(88, 17);
            this.chkRefernceNavteq2012.TabIndex = 92;
            this.chkRefernceNavteq2012.Text = "Navteq 2012";
            this.chkRefernceNavteq2012.UseVisualStyleBackColor = true;
            this.chkRefernceNavteq2012.CheckedChanged += new System.EventHandler(this.chkRefernceNavteq2012_CheckedChanged);
            // 
            // FrmConfigurationReferenceSources
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 377);
            this.Controls.Add(this.groupBox17);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmConfigurationReferenceSources";
            this.Load += new System.EventHandler(this.FrmConfigurationReferenceSources_Load);
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.CheckBox chkRefernceCensus2008States;
        private System.Windows.Forms.CheckBox chkRefernceCensus2008ConsolidatedCities;
        private System.Windows.Forms.CheckBox chkRefernceCensus2008Counties;
        private System.Windows.Forms.CheckBox chkRefernceCensus2008SubRegions;
        private System.Windows.Forms.CheckBox chkRefernceCensus2008Places;
        private System.Windows.Forms.CheckBox chkRefernceCensus2008ZCTA;
        private System.Windows.Forms.CheckBox chkRefernceCensus2000Counties;
        private System.Windows.Forms.CheckBox chkRefernceCensus2000SubRegions;
        private System.Windows.Forms.CheckBox chkRefernceCensus2000MinorCivilDivisions;
        private System.Windows.Forms.CheckBox chkRefernceCensus2000Places;
        private System.Windows.Forms.CheckBox chkRefernceCensus2000ZCTAs;
        private System.Windows.Forms.CheckBox chkRefernceUSPSTigerZipPlus4;
        private System.Windows.Forms.CheckBox chkRefernceCensus2008TigerLines;
        private System.Windows.Forms.CheckBox chkRefernceCensus2005TigerLines;
        private System.Windows.Forms.CheckBox chkRefernceLocalParcelCentroids;
        private System.Windows.Forms.CheckBox chkRefernceLocalParcelGeometries;
        private System.Windows.Forms.RadioButton rdoReferenceSourcesList;
        private System.Windows.Forms.RadioButton rdoReferenceSourcesAll;
        private System.Windows.Forms.CheckBox chkRefernceESRIStreetMapsNorthAmerica;
        private System.Windows.Forms.TextBox txtDynamicRefrencesFolder;
        private System.Windows.Forms.CheckBox chkDynamicReference;
        private System.Windows.Forms.Button btnDynamicRefFolder;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        private System.Windows.Forms.CheckBox chkRefernceBoundarySolutionsParcelCentroids;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox chkRefernceCensus2010TigerLines;
        private System.Windows.Forms.CheckBox chkRefernceNavteq2008;
        private System.Windows.Forms.CheckBox chkRefernceNavteq2012;
    }
}
