namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableFieldChoosers
{
    partial class PanelDatabaseTableFieldChooserAccessDatabase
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
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtDatabase = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cboTables = new System.Windows.Forms.ComboBox();
            this.cboFieldId = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboFieldX = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboFieldY = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(414, 0);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(24, 23);
            this.btnBrowse.TabIndex = 26;
            this.btnBrowse.Text = ">";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new System.Drawing.Point(65, 2);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(343, 20);
            this.txtDatabase.TabIndex = 6;
            this.txtDatabase.TextChanged += new System.EventHandler(this.txtDatabase_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(3, 5);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(56, 13);
            this.label13.TabIndex = 25;
            this.label13.Text = "Database:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 33;
            this.label1.Text = "Table:";
            // 
            // cboTables
            // 
            this.cboTables.FormattingEnabled = true;
            this.cboTables.Location = new System.Drawing.Point(65, 29);
            this.cboTables.Name = "cboTables";
            this.cboTables.Size = new System.Drawing.Size(343, 21);
            this.cboTables.TabIndex = 34;
            this.cboTables.SelectedIndexChanged += new System.EventHandler(this.cboTables_SelectedIndexChanged);
            // 
            // cboFieldId
            // 
            this.cboFieldId.FormattingEnabled = true;
            this.cboFieldId.Location = new System.Drawing.Point(65, 56);
            this.cboFieldId.Name = "cboFieldId";
            this.cboFieldId.Size = new System.Drawing.Size(343, 21);
            this.cboFieldId.TabIndex = 36;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 35;
            this.label2.Text = "Id Field:";
            // 
            // cboFieldX
            // 
            this.cboFieldX.FormattingEnabled = true;
            this.cboFieldX.Location = new System.Drawing.Point(65, 83);
            this.cboFieldX.Name = "cboFieldX";
            this.cboFieldX.Size = new System.Drawing.Size(343, 21);
            this.cboFieldX.TabIndex = 38;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 13);
            this.label3.TabIndex = 37;
            this.label3.Text = "X Field:";
            // 
            // cboFieldY
            // 
            this.cboFieldY.FormattingEnabled = true;
            this.cboFieldY.Location = new System.Drawing.Point(65, 110);
            this.cboFieldY.Name = "cboFieldY";
            this.cboFieldY.Size = new System.Drawing.Size(343, 21);
            this.cboFieldY.TabIndex = 40;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 13);
            this.label4.TabIndex = 39;
            this.label4.Text = "Y Field:";
            // 
            // PanelAccessDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 164);
            this.Controls.Add(this.cboFieldY);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cboFieldX);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboFieldId);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboTables);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtDatabase);
            this.Controls.Add(this.label13);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PanelAccessDatabase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PanelSQLServer";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtDatabase;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboTables;
        private System.Windows.Forms.ComboBox cboFieldId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboFieldX;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboFieldY;
        private System.Windows.Forms.Label label4;
    }
}
