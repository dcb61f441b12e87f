namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.GeocoderPanels
{
    partial class FrmGeocodeCalculateScorePanel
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

        private void InitializeComponent()
        {
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.btnGeocodeOneParsed = new System.Windows.Forms.Button();
            this.txtInputZip = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtInputState = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtInputCity = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtInputAddress = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textSegmentTo = new System.Windows.Forms.TextBox();
            this.textSegmentFrom = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textSegmentSuffix = new System.Windows.Forms.TextBox();
            this.textSegmentCity = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.textSegmentPost = new System.Windows.Forms.TextBox();
            this.textSegmentState = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textSegmentName = new System.Windows.Forms.TextBox();
            this.textSegmentZip = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.textSegmentPre = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtScore = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtPenaltyNumber = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtPenaltyPre = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtPenaltyName = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtPenaltySuffix = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtPenaltyState = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtPenaltyCity = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtPenaltyPost = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtPenaltyZip = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtPenaltyNumberParity = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.txtPenaltyNumberRange = new System.Windows.Forms.TextBox();
            this.txtPenaltyNumberRangeMax = new System.Windows.Forms.TextBox();
            this.txtPenaltyNumberParityMax = new System.Windows.Forms.TextBox();
            this.txtPenaltyNumberMax = new System.Windows.Forms.TextBox();
            this.txtPenaltyZipMax = new System.Windows.Forms.TextBox();
            this.txtPenaltyPreMax = new System.Windows.Forms.TextBox();
            this.txtPenaltyStateMax = new System.Windows.Forms.TextBox();
            this.txtPenaltyNameMax = new System.Windows.Forms.TextBox();
            this.txtPenaltyCityMax = new System.Windows.Forms.TextBox();
            this.txtPenaltySuffixMax = new System.Windows.Forms.TextBox();
            this.txtPenaltyPostMax = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // btnGeocodeOneParsed
            // 
            this.btnGeocodeOneParsed.Location = new System.Drawing.Point(15, 178);
            this.btnGeocodeOneParsed.Name = "btnGeocodeOneParsed";
            this.btnGeocodeOneParsed.Size = new System.Drawing.Size(82, 22);
            this.btnGeocodeOneParsed.TabIndex = 13;
            this.btnGeocodeOneParsed.Text = "Calculate";
            this.btnGeocodeOneParsed.UseVisualStyleBackColor = true;
            this.btnGeocodeOneParsed.Click += new System.EventHandler(this.btnGeocodeOneParsed_Click);
            // 
            // txtInputZip
            // 
            this.txtInputZip.Location = new System.Drawing.Point(348, 46);
            this.txtInputZip.Name = "txtInputZip";
            this.txtInputZip.Size = new System.Drawing.Size(76, 20);
            this.txtInputZip.TabIndex = 3;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(345, 30);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(22, 13);
            this.label19.TabIndex = 40;
            this.label19.Text = "Zip";
            // 
            // txtInputState
            // 
            this.txtInputState.Location = new System.Drawing.Point(327, 46);
            this.txtInputState.Name = "txtInputState";
            this.txtInputState.Size = new System.Drawing.Size(20, 20);
            this.txtInputState.TabIndex = 2;
            this.txtInputState.Text = "CA";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(324, 30);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(17, 13);
            this.label20.TabIndex = 38;
            this.label20.Text = "St";
            // 
            // txtInputCity
            // 
            this.txtInputCity.Location = new System.Drawing.Point(245, 46);
            this.txtInputCity.Name = "txtInputCity";
            this.txtInputCity.Size = new System.Drawing.Size(82, 20);
            this.txtInputCity.TabIndex = 1;
            this.txtInputCity.Text = "LOS ANGELES";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(247, 30);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(24, 13);
            this.label21.TabIndex = 36;
            this.label21.Text = "City";
            // 
            // txtInputAddress
            // 
            this.txtInputAddress.Location = new System.Drawing.Point(9, 46);
            this.txtInputAddress.Name = "txtInputAddress";
            this.txtInputAddress.Size = new System.Drawing.Size(236, 20);
            this.txtInputAddress.TabIndex = 0;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(6, 30);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(45, 13);
            this.label22.TabIndex = 34;
            this.label22.Text = "Address";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.txtInputAddress);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.txtInputCity);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.txtInputState);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.txtInputZip);
            this.groupBox1.Location = new System.Drawing.Point(15, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(452, 77);
            this.groupBox1.TabIndex = 52;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Input Address";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.textSegmentTo);
            this.groupBox2.Controls.Add(this.textSegmentFrom);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.textSegmentSuffix);
            this.groupBox2.Controls.Add(this.textSegmentCity);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.textSegmentPost);
            this.groupBox2.Controls.Add(this.textSegmentState);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.textSegmentName);
            this.groupBox2.Controls.Add(this.textSegmentZip);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.textSegmentPre);
            this.groupBox2.Location = new System.Drawing.Point(15, 95);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(452, 77);
            this.groupBox2.TabIndex = 53;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Segment";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 13);
            this.label2.TabIndex = 34;
            this.label2.Text = "From";
            // 
            // textSegmentTo
            // 
            this.textSegmentTo.Location = new System.Drawing.Point(56, 46);
            this.textSegmentTo.Name = "textSegmentTo";
            this.textSegmentTo.Size = new System.Drawing.Size(47, 20);
            this.textSegmentTo.TabIndex = 5;
            // 
            // textSegmentFrom
            // 
            this.textSegmentFrom.Location = new System.Drawing.Point(9, 46);
            this.textSegmentFrom.Name = "textSegmentFrom";
            this.textSegmentFrom.Size = new System.Drawing.Size(47, 20);
            this.textSegmentFrom.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(57, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 51;
            this.label3.Text = "To";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(247, 30);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 13);
            this.label4.TabIndex = 36;
            this.label4.Text = "City";
            // 
            // textSegmentSuffix
            // 
            this.textSegmentSuffix.Location = new System.Drawing.Point(179, 46);
            this.textSegmentSuffix.Name = "textSegmentSuffix";
            this.textSegmentSuffix.Size = new System.Drawing.Size(46, 20);
            this.textSegmentSuffix.TabIndex = 8;
            // 
            // textSegmentCity
            // 
            this.textSegmentCity.Location = new System.Drawing.Point(245, 46);
            this.textSegmentCity.Name = "textSegmentCity";
            this.textSegmentCity.Size = new System.Drawing.Size(82, 20);
            this.textSegmentCity.TabIndex = 10;
            this.textSegmentCity.Text = "LOS ANGELES";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(176, 30);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 49;
            this.label5.Text = "Suffix";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(324, 30);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 13);
            this.label6.TabIndex = 38;
            this.label6.Text = "St";
            // 
            // textSegmentPost
            // 
            this.textSegmentPost.Location = new System.Drawing.Point(225, 46);
            this.textSegmentPost.Name = "textSegmentPost";
            this.textSegmentPost.Size = new System.Drawing.Size(20, 20);
            this.textSegmentPost.TabIndex = 9;
            // 
            // textSegmentState
            // 
            this.textSegmentState.Location = new System.Drawing.Point(327, 46);
            this.textSegmentState.Name = "textSegmentState";
            this.textSegmentState.Size = new System.Drawing.Size(20, 20);
            this.textSegmentState.TabIndex = 11;
            this.textSegmentState.Text = "CA";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(222, 30);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(20, 13);
            this.label7.TabIndex = 47;
            this.label7.Text = "Po";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(345, 30);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(22, 13);
            this.label8.TabIndex = 40;
            this.label8.Text = "Zip";
            // 
            // textSegmentName
            // 
            this.textSegmentName.Location = new System.Drawing.Point(123, 46);
            this.textSegmentName.Name = "textSegmentName";
            this.textSegmentName.Size = new System.Drawing.Size(56, 20);
            this.textSegmentName.TabIndex = 7;
            // 
            // textSegmentZip
            // 
            this.textSegmentZip.Location = new System.Drawing.Point(348, 46);
            this.textSegmentZip.Name = "textSegmentZip";
            this.textSegmentZip.Size = new System.Drawing.Size(76, 20);
            this.textSegmentZip.TabIndex = 12;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(120, 30);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(35, 13);
            this.label9.TabIndex = 45;
            this.label9.Text = "Name";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(100, 30);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(23, 13);
            this.label10.TabIndex = 43;
            this.label10.Text = "Pre";
            // 
            // textSegmentPre
            // 
            this.textSegmentPre.Location = new System.Drawing.Point(103, 46);
            this.textSegmentPre.Name = "textSegmentPre";
            this.textSegmentPre.Size = new System.Drawing.Size(20, 20);
            this.textSegmentPre.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(39, 209);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 55;
            this.label1.Text = "Score";
            // 
            // txtScore
            // 
            this.txtScore.Location = new System.Drawing.Point(80, 206);
            this.txtScore.Name = "txtScore";
            this.txtScore.Size = new System.Drawing.Size(225, 20);
            this.txtScore.TabIndex = 54;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(21, 35);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(44, 13);
            this.label11.TabIndex = 57;
            this.label11.Text = "Number";
            // 
            // txtPenaltyNumber
            // 
            this.txtPenaltyNumber.Location = new System.Drawing.Point(71, 31);
            this.txtPenaltyNumber.Name = "txtPenaltyNumber";
            this.txtPenaltyNumber.Size = new System.Drawing.Size(192, 20);
            this.txtPenaltyNumber.TabIndex = 56;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(42, 116);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(23, 13);
            this.label12.TabIndex = 59;
            this.label12.Text = "Pre";
            // 
            // txtPenaltyPre
            // 
            this.txtPenaltyPre.Location = new System.Drawing.Point(71, 113);
            this.txtPenaltyPre.Name = "txtPenaltyPre";
            this.txtPenaltyPre.Size = new System.Drawing.Size(192, 20);
            this.txtPenaltyPre.TabIndex = 58;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(30, 136);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(35, 13);
            this.label13.TabIndex = 61;
            this.label13.Text = "Name";
            // 
            // txtPenaltyName
            // 
            this.txtPenaltyName.Location = new System.Drawing.Point(71, 133);
            this.txtPenaltyName.Name = "txtPenaltyName";
            this.txtPenaltyName.Size = new System.Drawing.Size(192, 20);
            this.txtPenaltyName.TabIndex = 60;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(32, 156);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(33, 13);
            this.label14.TabIndex = 63;
            this.label14.Text = "Suffix";
            // 
            // txtPenaltySuffix
            // 
            this.txtPenaltySuffix.Location = new System.Drawing.Point(71, 153);
            this.txtPenaltySuffix.Name = "txtPenaltySuffix";
            this.txtPenaltySuffix.Size = new System.Drawing.Size(192, 20);
            this.txtPenaltySuffix.TabIndex = 62;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(33, 216);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(32, 13);
            this.label15.TabIndex = 69;
            this.label15.Text = "State";
            // 
            // txtPenaltyState
            // 
            this.txtPenaltyState.Location = new System.Drawing.Point(71, 213);
            this.txtPenaltyState.Name = "txtPenaltyState";
            this.txtPenaltyState.Size = new System.Drawing.Size(192, 20);
            this.txtPenaltyState.TabIndex = 68;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(41, 196);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(24, 13);
            this.label16.TabIndex = 67;
            this.label16.Text = "City";
            // 
            // txtPenaltyCity
            // 
            this.txtPenaltyCity.Location = new System.Drawing.Point(71, 193);
            this.txtPenaltyCity.Name = "txtPenaltyCity";
            this.txtPenaltyCity.Size = new System.Drawing.Size(192, 20);
            this.txtPenaltyCity.TabIndex = 66;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(37, 176);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(28, 13);
            this.label17.TabIndex = 65;
            this.label17.Text = "Post";
            // 
            // txtPenaltyPost
            // 
            this.txtPenaltyPost.Location = new System.Drawing.Point(71, 173);
            this.txtPenaltyPost.Name = "txtPenaltyPost";
            this.txtPenaltyPost.Size = new System.Drawing.Size(192, 20);
            this.txtPenaltyPost.TabIndex = 64;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(43, 236);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(22, 13);
            this.label18.TabIndex = 71;
            this.label18.Text = "Zip";
            // 
            // txtPenaltyZip
            // 
            this.txtPenaltyZip.Location = new System.Drawing.Point(71, 233);
            this.txtPenaltyZip.Name = "txtPenaltyZip";
            this.txtPenaltyZip.Size = new System.Drawing.Size(192, 20);
            this.txtPenaltyZip.TabIndex = 70;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label26);
            this.groupBox3.Controls.Add(this.label25);
            this.groupBox3.Controls.Add(this.txtPenaltyNumberRangeMax);
            this.groupBox3.Controls.Add(this.txtPenaltyNumberParityMax);
            this.groupBox3.Controls.Add(this.txtPenaltyNumberMax);
            this.groupBox3.Controls.Add(this.txtPenaltyZipMax);
            this.groupBox3.Controls.Add(this.txtPenaltyPreMax);
            this.groupBox3.Controls.Add(this.txtPenaltyStateMax);
            this.groupBox3.Controls.Add(this.txtPenaltyNameMax);
            this.groupBox3.Controls.Add(this.txtPenaltyCityMax);
            this.groupBox3.Controls.Add(this.txtPenaltySuffixMax);
            this.groupBox3.Controls.Add(this.txtPenaltyPostMax);
            this.groupBox3.Controls.Add(this.label24);
            this.groupBox3.Controls.Add(this.txtPenaltyNumberRange);
            this.groupBox3.Controls.Add(this.label23);
            this.groupBox3.Controls.Add(this.txtPenaltyNumberParity);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.txtPenaltyNumber);
            this.groupBox3.Controls.Add(this.txtPenaltyZip);
            this.groupBox3.Controls.Add(this.txtPenaltyPre);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.txtPenaltyState);
            this.groupBox3.Controls.Add(this.txtPenaltyName);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.txtPenaltyCity);
            this.groupBox3.Controls.Add(this.txtPenaltySuffix);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.txtPenaltyPost);
            this.groupBox3.Location = new System.Drawing.Point(42, 246);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(522, 263);
            this.groupBox3.TabIndex = 72;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Penalties";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(53, 54);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(33, 13);
            this.label23.TabIndex = 73;
            this.label23.Text = "Parity";
            // 
            // txtPenaltyNumberParity
            // 
            this.txtPenaltyNumberParity.Location = new System.Drawing.Point(91, 51);
            this.txtPenaltyNumberParity.Name = "txtPenaltyNumberParity";
            this.txtPenaltyNumberParity.Size = new System.Drawing.Size(172, 20);
            this.txtPenaltyNumberParity.TabIndex = 72;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(47, 74);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(39, 13);
            this.label24.TabIndex = 75;
            this.label24.Text = "Range";
            // 
            // txtPenaltyNumberRange
            // 
            this.txtPenaltyNumberRange.Location = new System.Drawing.Point(91, 71);
            this.txtPenaltyNumberRange.Name = "txtPenaltyNumberRange";
            this.txtPenaltyNumberRange.Size = new System.Drawing.Size(172, 20);
            this.txtPenaltyNumberRange.TabIndex = 74;
            // 
            // txtPenaltyNumberRangeMax
            // 
            this.txtPenaltyNumberRangeMax.Location = new System.Drawing.Point(270, 72);
            this.txtPenaltyNumberRangeMax.Name = "txtPenaltyNumberRangeMax";
            this.txtPenaltyNumberRangeMax.Size = new System.Drawing.Size(191, 20);
            this.txtPenaltyNumberRangeMax.TabIndex = 85;
            // 
            // txtPenaltyNumberParityMax
            // 
            this.txtPenaltyNumberParityMax.Location = new System.Drawing.Point(270, 52);
            this.txtPenaltyNumberParityMax.Name = "txtPenaltyNumberParityMax";
            this.txtPenaltyNumberParityMax.Size = new System.Drawing.Size(191, 20);
            this.txtPenaltyNumberParityMax.TabIndex = 84;
            // 
            // txtPenaltyNumberMax
            // 
            this.txtPenaltyNumberMax.Location = new System.Drawing.Point(270, 32);
            this.txtPenaltyNumberMax.Name = "txtPenaltyNumberMax";
            this.txtPenaltyNumberMax.Size = new System.Drawing.Size(191, 20);
            this.txtPenaltyNumberMax.TabIndex = 76;
            // 
            // txtPenaltyZipMax
            // 
            this.txtPenaltyZipMax.Location = new System.Drawing.Point(270, 234);
            this.txtPenaltyZipMax.Name = "txtPenaltyZipMax";
            this.txtPenaltyZipMax.Size = new System.Drawing.Size(191, 20);
            this.txtPenaltyZipMax.TabIndex = 83;
            // 
            // txtPenaltyPreMax
            // 
            this.txtPenaltyPreMax.Location = new System.Drawing.Point(270, 114);
            this.txtPenaltyPreMax.Name = "txtPenaltyPreMax";
            this.txtPenaltyPreMax.Size = new System.Drawing.Size(191, 20);
            this.txtPenaltyPreMax.TabIndex = 77;
            // 
            // txtPenaltyStateMax
            // 
            this.txtPenaltyStateMax.Location = new System.Drawing.Point(270, 214);
            this.txtPenaltyStateMax.Name = "txtPenaltyStateMax";
            this.txtPenaltyStateMax.Size = new System.Drawing.Size(191, 20);
            this.txtPenaltyStateMax.TabIndex = 82;
            // 
            // txtPenaltyNameMax
            // 
            this.txtPenaltyNameMax.Location = new System.Drawing.Point(270, 134);
            this.txtPenaltyNameMax.Name = "txtPenaltyNameMax";
            this.txtPenaltyNameMax.Size = new System.Drawing.Size(191, 20);
            this.txtPenaltyNameMax.TabIndex = 78;
            // 
            // txtPenaltyCityMax
            // 
            this.txtPenaltyCityMax.Location = new System.Drawing.Point(270, 194);
            this.txtPenaltyCityMax.Name = "txtPenaltyCityMax";
            this.txtPenaltyCityMax.Size = new System.Drawing.Size(191, 20);
            this.txtPenaltyCityMax.TabIndex = 81;
            // 
            // txtPenaltySuffixMax
            // 
            this.txtPenaltySuffixMax.Location = new System.Drawing.Point(270, 154);
            this.txtPenaltySuffixMax.Name = "txtPenaltySuffixMax";
            this.txtPenaltySuffixMax.Size = new System.Drawing.Size(191, 20);
            this.txtPenaltySuffixMax.TabIndex = 79;
            // 
            // txtPenaltyPostMax
            // 
            this.txtPenaltyPostMax.Location = new System.Drawing.Point(270, 174);
            this.txtPenaltyPostMax.Name = "txtPenaltyPostMax";
            this.txtPenaltyPostMax.Size = new System.Drawing.Size(191, 20);
            this.txtPenaltyPostMax.TabIndex = 80;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(229, 15);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(34, 13);
            this.label25.TabIndex = 86;
            this.label25.Text = "Value";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(270, 15);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(51, 13);
            this.label26.TabIndex = 87;
            this.label26.Text = "Maximum";
            // 
            // FrmGeocodeCalculateScorePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 560);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtScore);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnGeocodeOneParsed);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmGeocodeCalculateScorePanel";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Button btnGeocodeOneParsed;
        private System.Windows.Forms.TextBox txtInputZip;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtInputState;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtInputCity;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtInputAddress;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textSegmentTo;
        private System.Windows.Forms.TextBox textSegmentFrom;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textSegmentSuffix;
        private System.Windows.Forms.TextBox textSegmentCity;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textSegmentPost;
        private System.Windows.Forms.TextBox textSegmentState;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textSegmentName;
        private System.Windows.Forms.TextBox textSegmentZip;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textSegmentPre;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtScore;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtPenaltyNumber;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtPenaltyPre;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtPenaltyName;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtPenaltySuffix;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtPenaltyState;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtPenaltyCity;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtPenaltyPost;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtPenaltyZip;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox txtPenaltyNumberRange;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtPenaltyNumberParity;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox txtPenaltyNumberRangeMax;
        private System.Windows.Forms.TextBox txtPenaltyNumberParityMax;
        private System.Windows.Forms.TextBox txtPenaltyNumberMax;
        private System.Windows.Forms.TextBox txtPenaltyZipMax;
        private System.Windows.Forms.TextBox txtPenaltyPreMax;
        private System.Windows.Forms.TextBox txtPenaltyStateMax;
        private System.Windows.Forms.TextBox txtPenaltyNameMax;
        private System.Windows.Forms.TextBox txtPenaltyCityMax;
        private System.Windows.Forms.TextBox txtPenaltySuffixMax;
        private System.Windows.Forms.TextBox txtPenaltyPostMax;
    }
}
