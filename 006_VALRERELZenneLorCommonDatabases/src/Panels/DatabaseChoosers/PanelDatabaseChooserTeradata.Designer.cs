namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseChoosers
{
    partial class PanelDatabaseChooserTeradata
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
            this.label1 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cboDatabases = new System.Windows.Forms.ComboBox();
            this.chkRememberPassword = new System.Windows.Forms.CheckBox();
            this.cboServer = new System.Windows.Forms.ComboBox();
            this.cboUserName = new System.Windows.Forms.ComboBox();
            this.chkOwnDB = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 7);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 17);
            this.label1.TabIndex = 23;
            this.label1.Text = "Server:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(7, 113);
            this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(73, 17);
            this.label13.TabIndex = 25;
            this.label13.Text = "Database:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(4, 33);
            this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(77, 17);
            this.label14.TabIndex = 29;
            this.label14.Text = "Username:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(328, 30);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(173, 22);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(245, 33);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(73, 17);
            this.label15.TabIndex = 27;
            this.label15.Text = "Password:";
            // 
            // cboDatabases
            // 
            this.cboDatabases.FormattingEnabled = true;
            this.cboDatabases.Location = new System.Drawing.Point(89, 109);
            this.cboDatabases.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cboDatabases.Name = "cboDatabases";
            this.cboDatabases.Size = new System.Drawing.Size(412, 24);
            this.cboDatabases.TabIndex = 39;
            this.cboDatabases.SelectedIndexChanged += new System.EventHandler(this.cboDatabases_SelectedIndexChanged);
            this.cboDatabases.DropDown += new System.EventHandler(this.cboDatabases_DropDown);
            // 
            // chkRememberPassword
            // 
            this.chkRememberPassword.AutoSize = true;
            this.chkRememberPassword.Location = new System.Drawing.Point(89, 58);
            this.chkRememberPassword.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkRememberPassword.Name = "chkRememberPassword";
            this.chkRememberPassword.Size = new System.Drawing.Size(163, 21);
            this.chkRememberPassword.TabIndex = 40;
            this.chkRememberPassword.Text = "Remember password";
            this.chkRememberPassword.UseVisualStyleBackColor = true;
            // 
            // cboServer
            // 
            this.cboServer.FormattingEnabled = true;
            this.cboServer.Location = new System.Drawing.Point(89, 4);
            this.cboServer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cboServer.Name = "cboServer";
            this.cboServer.Size = new System.Drawing.Size(412, 24);
            this.cboServer.TabIndex = 41;
            this.cboServer.SelectedIndexChanged += new System.EventHandler(this.cboServer_SelectedIndexChanged);
            this.cboServer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboServer_KeyDown);
            // 
            // cboUserName
            // 
            this.cboUserName.FormattingEnabled = true;
            this.cboUserName.Location = new System.Drawing.Point(89, 30);
            this.cboUserName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cboUserName.Name = "cboUserName";
            this.cboUserName.Size = new System.Drawing.Size(147, 24);
            this.cboUserName.TabIndex = 42;
            this.cboUserName.SelectedIndexChanged += new System.EventHandler(this.cboUserName_SelectedIndexChanged);
            this.cboUserName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboUserName_KeyDown);
            // 
            // chkOwnDB
            // 
            this.chkOwnDB.AutoSize = true;
            this.chkOwnDB.Location = new System.Drawing.Point(89, 82);
            this.chkOwnDB.Margin = new System.Windows.Forms.Padding(4);
            this.chkOwnDB.Name = "chkOwnDB";
            this.chkOwnDB.Size = new System.Drawing.Size(193, 21);
            this.chkOwnDB.TabIndex = 40;
            this.chkOwnDB.Text = "Only databases that I own";
            this.chkOwnDB.UseVisualStyleBackColor = true;
            // 
            // PanelDatabaseChooserTeradata
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 140);
            this.Controls.Add(this.cboUserName);
            this.Controls.Add(this.cboServer);
            this.Controls.Add(this.chkOwnDB);
            this.Controls.Add(this.chkRememberPassword);
            this.Controls.Add(this.cboDatabases);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.txtPassword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "PanelDatabaseChooserTeradata";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PanelTeradata";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cboDatabases;
        private System.Windows.Forms.CheckBox chkRememberPassword;
        private System.Windows.Forms.ComboBox cboServer;
        private System.Windows.Forms.ComboBox cboUserName;
        private System.Windows.Forms.CheckBox chkOwnDB;
    }
}
