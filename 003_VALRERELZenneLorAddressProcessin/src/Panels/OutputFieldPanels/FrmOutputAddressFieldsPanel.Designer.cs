using System.ComponentModel;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using System;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Panels.OutputFieldPanels
{
    #region Auto Generated Designer Code


	public partial class FrmOutputAddressFieldsPanel : Form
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
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(
                    typeof(FrmOutputAddressFieldsPanel));
            this.label99 = new System.Windows.Forms.Label();
            this.cboCountySubRegion = new System.Windows.Forms.ComboBox();
            this.label98 = new System.Windows.Forms.Label();
            this.cboMinorCivilDivision = new System.Windows.Forms.ComboBox();
            this.label97 = new System.Windows.Forms.Label();
            this.cboConsolidatedCity = new System.Windows.Forms.ComboBox();
            this.cboZipPlus1 = new System.Windows.Forms.ComboBox();
            this.label96 = new System.Windows.Forms.Label();
            this.cboSuiteNumber = new System.Windows.Forms.ComboBox();
            this.label83 = new System.Windows.Forms.Label();
            this.cboSuiteType = new System.Windows.Forms.ComboBox();
            this.label82 = new System.Windows.Forms.Label();
            this.label81 = new System.Windows.Forms.Label();
            this.cboNumberFractional = new System.Windows.Forms.ComboBox();
            this.cboPoBoxNumber = new System.Windows.Forms.ComboBox();
            this.label73 = new System.Windows.Forms.Label();
            this.cboPoBoxType = new System.Windows.Forms.ComboBox();
            this.label75 = new System.Windows.Forms.Label();
            this.cboZipPlus5 = new System.Windows.Forms.ComboBox();
            this.label76 = new System.Windows.Forms.Label();
            this.cboZipPlus4 = new System.Windows.Forms.ComboBox();
            this.label77 = new System.Windows.Forms.Label();
            this.cboZipPlus3 = new System.Windows.Forms.ComboBox();
            this.label78 = new System.Windows.Forms.Label();
            this.cboZipPlus2 = new System.Windows.Forms.ComboBox();
            this.label79 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.cboPreDirectional = new System.Windows.Forms.ComboBox();
            this.cboPostDirectional = new System.Windows.Forms.ComboBox();
            this.label47 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.chkInclude = new System.Windows.Forms.CheckBox();
            this.label43 = new System.Windows.Forms.Label();
            this.cboZip = new System.Windows.Forms.ComboBox();
            this.label42 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.cboName = new System.Windows.Forms.ComboBox();
            this.cboCity = new System.Windows.Forms.ComboBox();
            this.cboState = new System.Windows.Forms.ComboBox();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.cboNumber = new System.Windows.Forms.ComboBox();
            this.cboSuffix = new System.Windows.Forms.ComboBox();
            this.cboPreQualifier = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboPostQualifier = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cboCounty = new System.Windows.Forms.ComboBox();
            this.cboPreType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cboPreArticle = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cboPostArticle = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Location = new System.Drawing.Point(11, 373);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(96, 13);
            this.label99.TabIndex = 186;
            this.label99.Text = "County SubRegion";
            // 
            // cboCountySubRegion
            // 
            this.cboCountySubRegion.FormattingEnabled = true;
            this.cboCountySubRegion.Location = new System.Drawing.Point(113, 370);
            this.cboCountySubRegion.Name = "cboCountySubRegion";
            this.cboCountySubRegion.Size = new System.Drawing.Size(163, 21);
            this.cboCountySubRegion.TabIndex = 15;
            // 
            // label98
            // 
            this.label98.AutoSize = true;
            this.label98.Location = new System.Drawing.Point(12, 352);
            this.label98.Name = "label98";
            this.label98.Size = new System.Drawing.Size(95, 13);
            this.label98.TabIndex = 184;
            this.label98.Text = "Minor Civil Division";
            // 
            // cboMinorCivilDivision
            // 
            this.cboMinorCivilDivision.FormattingEnabled = true;
            this.cboMinorCivilDivision.Location = new System.Drawing.Point(113, 349);
            this.cboMinorCivilDivision.Name = "cboMinorCivilDivision";
            this.cboMinorCivilDivision.Size = new System.Drawing.Size(163, 21);
            this.cboMinorCivilDivision.TabIndex = 14;
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.Location = new System.Drawing.Point(19, 331);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(88, 13);
            this.label97.TabIndex = 182;
            this.label97.Text = "Consolidated City";
            // 
            // cboConsolidatedCity
            // 
            this.cboConsolidatedCity.FormattingEnabled = true;
            this.cboConsolidatedCity.Location = new System.Drawing.Point(113, 328);
            this.cboConsolidatedCity.Name = "cboConsolidatedCity";
            this.cboConsolidatedCity.Size = new System.Drawing.Size(163, 21);
            this.cboConsolidatedCity.TabIndex = 13;
            // 
            // cboZipPlus1
            // 
            this.cboZipPlus1.FormattingEnabled = true;
            this.cboZipPlus1.Location = new System.Drawing.Point(113, 454);
            this.cboZipPlus1.Name = "cboZipPlus1";
            this.cboZipPlus1.Size = new System.Drawing.Size(163, 21);
            this.cboZipPlus1.TabIndex = 19;
            // 
            // label96
            // 
            this.label96.AutoSize = true;
            this.label96.Location = new System.Drawing.Point(73, 457);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(34, 13);
            this.label96.TabIndex = 180;
            this.label96.Text = "Zip+1";
            // 
            // cboSuiteNumber
            // 
            this.cboSuiteNumber.FormattingEnabled = true;
            this.cboSuiteNumber.Location = new System.Drawing.Point(113, 286);
            this.cboSuiteNumber.Name = "cboSuiteNumber";
            this.cboSuiteNumber.Size = new System.Drawing.Size(163, 21);
            this.cboSuiteNumber.TabIndex = 11;
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.Location = new System.Drawing.Point(36, 289);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(71, 13);
            this.label83.TabIndex = 177;
            this.label83.Text = "Suite Number";
            // 
            // cboSuiteType
            // 
            this.cboSuiteType.FormattingEnabled = true;
            this.cboSuiteType.Location = new System.Drawing.Point(113, 265);
            this.cboSuiteType.Name = "cboSuiteType";
            this.cboSuiteType.Size = new System.Drawing.Size(163, 21);
            this.cboSuiteType.TabIndex = 10;
            // 
            // label82
            // 
            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(49, 268);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(58, 13);
            this.label82.TabIndex = 175;
            this.label82.Text = "Suite Type";
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(57, 58);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(50, 13);
            this.label81.TabIndex = 174;
            this.label81.Text = "Factional";
            // 
            // cboNumberFractional
            // 
            this.cboNumberFractional.FormattingEnabled = true;
            this.cboNumberFractional.Location = new System.Drawing.Point(113, 55);
            this.cboNumberFractional.Name = "cboNumberFractional";
            this.cboNumberFractional.Size = new System.Drawing.Size(163, 21);
            this.cboNumberFractional.TabIndex = 3;
            // 
            // cboPoBoxNumber
            // 
            this.cboPoBoxNumber.FormattingEnabled = true;
            this.cboPoBoxNumber.Location = new System.Drawing.Point(113, 580);
            this.cboPoBoxNumber.Name = "cboPoBoxNumber";
            this.cboPoBoxNumber.Size = new System.Drawing.Size(163, 21);
            this.cboPoBoxNumber.TabIndex = 25;
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(57, 583);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(50, 13);
            this.label73.TabIndex = 172;
            this.label73.Text = "POBox #";
            // 
            // cboPoBoxType
            // 
            this.cboPoBoxType.FormattingEnabled = true;
            this.cboPoBoxType.Location = new System.Drawing.Point(113, 559);
            this.cboPoBoxType.Name = "cboPoBoxType";
            this.cboPoBoxType.Size = new System.Drawing.Size(163, 21);
            this.cboPoBoxType.TabIndex = 24;
            // 
            // label75
            // 
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(40, 562);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(67, 13);
            this.label75.TabIndex = 170;
            this.label75.Text = "POBox Type";
            // 
            // cboZipPlus5
            // 
            this.cboZipPlus5.FormattingEnabled = true;
            this.cboZipPlus5.Location = new System.Drawing.Point(113, 538);
            this.cboZipPlus5.Name = "cboZipPlus5";
            this.cboZipPlus5.Size = new System.Drawing.Size(163, 21);
            this.cboZipPlus5.TabIndex = 23;
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(73, 541);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(34, 13);
            this.label76.TabIndex = 168;
            this.label76.Text = "Zip+5";
            // 
            // cboZipPlus4
            // 
            this.cboZipPlus4.FormattingEnabled = true;
            this.cboZipPlus4.Location = new System.Drawing.Point(113, 517);
            this.cboZipPlus4.Name = "cboZipPlus4";
            this.cboZipPlus4.Size = new System.Drawing.Size(163, 21);
            this.cboZipPlus4.TabIndex = 22;
            // 
            // label77
            // 
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(73, 520);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(34, 13);
            this.label77.TabIndex = 166;
            this.label77.Text = "Zip+4";
            // 
            // cboZipPlus3
            // 
            this.cboZipPlus3.FormattingEnabled = true;
            this.cboZipPlus3.Location = new System.Drawing.Point(113, 496);
            this.cboZipPlus3.Name = "cboZipPlus3";
            this.cboZipPlus3.Size = new System.Drawing.Size(163, 21);
            this.cboZipPlus3.TabIndex = 21;
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(73, 499);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(34, 13);
            this.label78.TabIndex = 164;
            this.label78.Text = "Zip+3";
            // 
            // cboZipPlus2
            // 
            this.cboZipPlus2.FormattingEnabled = true;
            this.cboZipPlus2.Location = new System.Drawing.Point(113, 475);
            this.cboZipPlus2.Name = "cboZipPlus2";
            this.cboZipPlus2.Size = new System.Drawing.Size(163, 21);
            this.cboZipPlus2.TabIndex = 20;
            // 
            // label79
            // 
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(73, 478);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(34, 13);
            this.label79.TabIndex = 162;
            this.label79.Text = "Zip+2";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(63, 37);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(44, 13);
            this.label41.TabIndex = 149;
            this.label41.Text = "Number";
            // 
            // cboPreDirectional
            // 
            this.cboPreDirectional.FormattingEnabled = true;
            this.cboPreDirectional.Location = new System.Drawing.Point(113, 76);
            this.cboPreDirectional.Name = "cboPreDirectional";
            this.cboPreDirectional.Size = new System.Drawing.Size(163, 21);
            this.cboPreDirectional.TabIndex = 4;
            // 
            // cboPostDirectional
            // 
            this.cboPostDirectional.FormattingEnabled = true;
            this.cboPostDirectional.Location = new System.Drawing.Point(113, 244);
            this.cboPostDirectional.Name = "cboPostDirectional";
            this.cboPostDirectional.Size = new System.Drawing.Size(163, 21);
            this.cboPostDirectional.TabIndex = 9;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(72, 163);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(35, 13);
            this.label47.TabIndex = 157;
            this.label47.Text = "Name";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(75, 415);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(32, 13);
            this.label46.TabIndex = 152;
            this.label46.Text = "State";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(83, 310);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(24, 13);
            this.label45.TabIndex = 150;
            this.label45.Text = "City";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(74, 205);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(33, 13);
            this.label44.TabIndex = 148;
            this.label44.Text = "Suffix";
            // 
            // chkInclude
            // 
            this.chkInclude.AutoSize = true;
            this.chkInclude.Location = new System.Drawing.Point(113, 11);
            this.chkInclude.Name = "chkInclude";
            this.chkInclude.Size = new System.Drawing.Size(61, 17);
            this.chkInclude.TabIndex = 1;
            this.chkInclude.Text = "Include";
            this.chkInclude.UseVisualStyleBackColor = true;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(29, 247);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(78, 13);
            this.label43.TabIndex = 155;
            this.label43.Text = "PostDirectional";
            // 
            // cboZip
            // 
            this.cboZip.FormattingEnabled = true;
            this.cboZip.Location = new System.Drawing.Point(113, 433);
            this.cboZip.Name = "cboZip";
            this.cboZip.Size = new System.Drawing.Size(163, 21);
            this.cboZip.TabIndex = 18;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(34, 79);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(73, 13);
            this.label42.TabIndex = 147;
            this.label42.Text = "PreDirectional";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(85, 436);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(22, 13);
            this.label40.TabIndex = 159;
            this.label40.Text = "Zip";
            // 
            // cboName
            // 
            this.cboName.FormattingEnabled = true;
            this.cboName.Location = new System.Drawing.Point(113, 160);
            this.cboName.Name = "cboName";
            this.cboName.Size = new System.Drawing.Size(163, 21);
            this.cboName.TabIndex = 6;
            // 
            // cboCity
            // 
            this.cboCity.FormattingEnabled = true;
            this.cboCity.Location = new System.Drawing.Point(113, 307);
            this.cboCity.Name = "cboCity";
            this.cboCity.Size = new System.Drawing.Size(163, 21);
            this.cboCity.TabIndex = 12;
            // 
            // cboState
            // 
            this.cboState.FormattingEnabled = true;
            this.cboState.Location = new System.Drawing.Point(113, 412);
            this.cboState.Name = "cboState";
            this.cboState.Size = new System.Drawing.Size(163, 21);
            this.cboState.TabIndex = 17;
            // 
            // btnGenerate
            // 
            this.btnGenerate.Location = new System.Drawing.Point(186, 629);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(90, 22);
            this.btnGenerate.TabIndex = 153;
            this.btnGenerate.Text = "Auto Generate";
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // cboNumber
            // 
            this.cboNumber.FormattingEnabled = true;
            this.cboNumber.Location = new System.Drawing.Point(113, 34);
            this.cboNumber.Name = "cboNumber";
            this.cboNumber.Size = new System.Drawing.Size(163, 21);
            this.cboNumber.TabIndex = 2;
            // 
            // cboSuffix
            // 
            this.cboSuffix.FormattingEnabled = true;
            this.cboSuffix.Location = new System.Drawing.Point(113, 202);
            this.cboSuffix.Name = "cboSuffix";
            this.cboSuffix.Size = new System.Drawing.Size(163, 21);
            this.cboSuffix.TabIndex = 7;
            // 
            // cboPreQualifier
            // 
            this.cboPreQualifier.FormattingEnabled = true;
            this.cboPreQualifier.Location = new System.Drawing.Point(113, 97);
            this.cboPreQualifier.Name = "cboPreQualifier";
            this.cboPreQualifier.Size = new System.Drawing.Size(163, 21);
            this.cboPreQualifier.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(46, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 188;
            this.label1.Text = "PreQualifier";
            // 
            // cboPostQualifier
            // 
            this.cboPostQualifier.FormattingEnabled = true;
            this.cboPostQualifier.Location = new System.Drawing.Point(113, 223);
            this.cboPostQualifier.Name = "cboPostQualifier";
            this.cboPostQualifier.Size = new System.Drawing.Size(163, 21);
            this.cboPostQualifier.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(41, 226);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 190;
            this.label2.Text = "PostQualifier";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(67, 394);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.TabIndex = 192;
            this.label3.Text = "County";
            // 
            // cboCounty
            // 
            this.cboCounty.FormattingEnabled = true;
            this.cboCounty.Location = new System.Drawing.Point(113, 391);
            this.cboCounty.Name = "cboCounty";
            this.cboCounty.Size = new System.Drawing.Size(163, 21);
            this.cboCounty.TabIndex = 16;
            // 
            // cboPreType
            // 
            this.cboPreType.FormattingEnabled = true;
            this.cboPreType.Location = new System.Drawing.Point(113, 118);
            this.cboPreType.Name = "cboPreType";
            this.cboPreType.Size = new System.Drawing.Size(163, 21);
            this.cboPreType.TabIndex = 193;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(57, 121);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 194;
            this.label4.Text = "PreType";
            // 
            // cboPreArticle
            // 
            this.cboPreArticle.FormattingEnabled = true;
            this.cboPreArticle.Location = new System.Drawing.Point(113, 139);
            this.cboPreArticle.Name = "cboPreArticle";
            this.cboPreArticle.Size = new System.Drawing.Size(163, 21);
            this.cboPreArticle.TabIndex = 197;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(55, 142);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 13);
            this.label6.TabIndex = 198;
            this.label6.Text = "PreArticle";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(50, 184);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(57, 13);
            this.label7.TabIndex = 200;
            this.label7.Text = "PostArticle";
            // 
            // cboPostArticle
            // 
            this.cboPostArticle.FormattingEnabled = true;
            this.cboPostArticle.Location = new System.Drawing.Point(113, 181);
            this.cboPostArticle.Name = "cboPostArticle";
            this.cboPostArticle.Size = new System.Drawing.Size(163, 21);
            this.cboPostArticle.TabIndex = 199;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(41, 634);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 201;
            this.label5.Text = "Prefix";
            // 
            // txtPrefix
            // 
            this.txtPrefix.Location = new System.Drawing.Point(80, 631);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(100, 20);
            this.txtPrefix.TabIndex = 202;
            // 
            // FrmOutputAddressFieldsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 663);
            this.Controls.Add(this.txtPrefix);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cboPostArticle);
            this.Controls.Add(this.cboPreArticle);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cboPreType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboCounty);
            this.Controls.Add(this.cboPostQualifier);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboPreQualifier);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label99);
            this.Controls.Add(this.cboCountySubRegion);
            this.Controls.Add(this.label98);
            this.Controls.Add(this.cboMinorCivilDivision);
            this.Controls.Add(this.label97);
            this.Controls.Add(this.cboConsolidatedCity);
            this.Controls.Add(this.cboZipPlus1);
            this.Controls.Add(this.label96);
            this.Controls.Add(this.cboSuiteNumber);
            this.Controls.Add(this.label83);
            this.Controls.Add(this.cboSuiteType);
            this.Controls.Add(this.label82);
            this.Controls.Add(this.label81);
            this.Controls.Add(this.cboNumberFractional);
            this.Controls.Add(this.cboPoBoxNumber);
            this.Controls.Add(this.label73);
            this.Controls.Add(this.cboPoBoxType);
            this.Controls.Add(this.label75);
            this.Controls.Add(this.cboZipPlus5);
            this.Controls.Add(this.label76);
            this.Controls.Add(this.cboZipPlus4);
            this.Controls.Add(this.label77);
            this.Controls.Add(this.cboZipPlus3);
            this.Controls.Add(this.label78);
            this.Controls.Add(this.cboZipPlus2);
            this.Controls.Add(this.label79);
            this.Controls.Add(this.label41);
            this.Controls.Add(this.cboPreDirectional);
            this.Controls.Add(this.cboPostDirectional);
            this.Controls.Add(this.label47);
            this.Controls.Add(this.label46);
            this.Controls.Add(this.label45);
            this.Controls.Add(this.label44);
            this.Controls.Add(this.chkInclude);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.cboZip);
            this.Controls.Add(this.label42);
            this.Controls.Add(this.label40);
            this.Controls.Add(this.cboName);
            this.Controls.Add(this.cboCity);
            this.Controls.Add(this.cboState);
            this.Controls.Add(this.btnGenerate);
            this.Controls.Add(this.cboNumber);
            this.Controls.Add(this.cboSuffix);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmOutputAddressFieldsPanel";
            this.ShowInTaskbar = false;
            this.Text = "Output Fields";
            this.Load += new System.EventHandler(this.FrmOutputAddressFieldsPanel_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmOutputAddressFieldsPanel_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label label99;
        private ComboBox cboCountySubRegion;
        private Label label98;
        private ComboBox cboMinorCivilDivision;
        private Label label97;
        private ComboBox cboConsolidatedCity;
        private ComboBox cboZipPlus1;
        private Label label96;
        private ComboBox cboSuiteNumber;
        private Label label83;
        private ComboBox cboSuiteType;
        private Label label82;
        private Label label81;
        private ComboBox cboNumberFractional;
        private ComboBox cboPoBoxNumber;
        private Label label73;
        private ComboBox cboPoBoxType;
        private Label label75;
        private ComboBox cboZipPlus5;
        private Label label76;
        private ComboBox cboZipPlus4;
        private Label label77;
        private ComboBox cboZipPlus3;
        private Label label78;
        private ComboBox cboZipPlus2;
        private Label label79;
        private Label label41;
        private ComboBox cboPreDirectional;
        private ComboBox cboPostDirectional;
        private Label label47;
        private Label label46;
        private Label label45;
        private Label label44;
        private CheckBox chkInclude;
        private Label label43;
        private ComboBox cboZip;
        private Label label42;
        private Label label40;
        private ComboBox cboName;
        private ComboBox cboCity;
        private ComboBox cboState;
        private Button btnGenerate;
        private ComboBox cboNumber;
        private ComboBox cboSuffix;
        private ComboBox cboPreQualifier;
        private Label label1;
        private ComboBox cboPostQualifier;
        private Label label2;
        private Label label3;
        private ComboBox cboCounty;
        private ComboBox cboPreType;
        private Label label4;
        private ComboBox cboPreArticle;
        private Label label6;
        private Label label7;
        private ComboBox cboPostArticle;
        private Label label5;
        private TextBox txtPrefix;

    }


    #endregion

}
