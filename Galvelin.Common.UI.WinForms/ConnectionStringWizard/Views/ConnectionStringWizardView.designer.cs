namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard.Views
{
    partial class ConnectionStringWizardView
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDatabaseType = new System.Windows.Forms.Label();
            this.cmbDatabaseType = new System.Windows.Forms.ComboBox();
            this.lblServerName = new System.Windows.Forms.Label();
            this.txtServerName = new System.Windows.Forms.TextBox();
            this.panelAuthorization = new System.Windows.Forms.Panel();
            this.lblAuthorization = new System.Windows.Forms.Label();
            this.cmbAuthorization = new System.Windows.Forms.ComboBox();
            this.panelPort = new System.Windows.Forms.Panel();
            this.lblPort = new System.Windows.Forms.Label();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.panelLogPas = new System.Windows.Forms.Panel();
            this.lblLogin = new System.Windows.Forms.Label();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.panelDatabase = new System.Windows.Forms.Panel();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.cmbDatabase = new System.Windows.Forms.ComboBox();
            this.lblConnectionStringIsNotValid = new System.Windows.Forms.Label();
            this.btnEditConnectionString = new System.Windows.Forms.Button();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelAuthorization.SuspendLayout();
            this.panelPort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.panelLogPas.SuspendLayout();
            this.panelDatabase.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDatabaseType
            // 
            this.lblDatabaseType.Location = new System.Drawing.Point(3, 6);
            this.lblDatabaseType.Name = "lblDatabaseType";
            this.lblDatabaseType.Size = new System.Drawing.Size(110, 13);
            this.lblDatabaseType.Text = "Database type:";
            // 
            // cmbDatabaseType
            // 
            this.cmbDatabaseType.DisplayMember = "Name";
            this.cmbDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDatabaseType.Location = new System.Drawing.Point(120, 3);
            this.cmbDatabaseType.Name = "cmbDatabaseType";
            this.cmbDatabaseType.Size = new System.Drawing.Size(270, 21);
            this.cmbDatabaseType.TabIndex = 0;
            this.cmbDatabaseType.SelectedIndexChanged += new System.EventHandler(this.OnDatabaseTypeChangedHandler);
            // 
            // lblServerName
            // 
            this.lblServerName.Location = new System.Drawing.Point(3, 34);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(110, 13);
            this.lblServerName.Text = "Server name:";
            // 
            // txtServerName
            // 
            this.txtServerName.Location = new System.Drawing.Point(120, 31);
            this.txtServerName.Name = "txtServerName";
            this.txtServerName.Size = new System.Drawing.Size(270, 20);
            this.txtServerName.TabIndex = 1;
            this.txtServerName.TextChanged += new System.EventHandler(this.OnFieldChangedHandler);
            // 
            // panelAuthorization
            // 
            this.panelAuthorization.Controls.Add(this.lblAuthorization);
            this.panelAuthorization.Controls.Add(this.cmbAuthorization);
            this.panelAuthorization.Location = new System.Drawing.Point(0, 56);
            this.panelAuthorization.Name = "panelAuthorization";
            this.panelAuthorization.Size = new System.Drawing.Size(396, 28);
            this.panelAuthorization.TabIndex = 2;
            // 
            // lblAuthorization
            // 
            this.lblAuthorization.Location = new System.Drawing.Point(3, 6);
            this.lblAuthorization.Name = "lblAuthorization";
            this.lblAuthorization.Size = new System.Drawing.Size(110, 13);
            this.lblAuthorization.Text = "Authentication:";
            // 
            // cmbAuthorization
            // 
            this.cmbAuthorization.DisplayMember = "Name";
            this.cmbAuthorization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAuthorization.Location = new System.Drawing.Point(120, 3);
            this.cmbAuthorization.Name = "cmbAuthorization";
            this.cmbAuthorization.Size = new System.Drawing.Size(270, 21);
            this.cmbAuthorization.TabIndex = 0;
            this.cmbAuthorization.SelectedIndexChanged += new System.EventHandler(this.OnFieldChangedHandler);
            // 
            // panelPort
            // 
            this.panelPort.Controls.Add(this.lblPort);
            this.panelPort.Controls.Add(this.numPort);
            this.panelPort.Location = new System.Drawing.Point(0, 84);
            this.panelPort.Name = "panelPort";
            this.panelPort.Size = new System.Drawing.Size(396, 28);
            this.panelPort.TabIndex = 3;
            // 
            // lblPort
            // 
            this.lblPort.Location = new System.Drawing.Point(3, 6);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(110, 13);
            this.lblPort.Text = "Port:";
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(120, 3);
            this.numPort.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(100, 20);
            this.numPort.TabIndex = 0;
            this.numPort.ValueChanged += new System.EventHandler(this.OnFieldChangedHandler);
            // 
            // panelLogPas
            // 
            this.panelLogPas.Controls.Add(this.lblLogin);
            this.panelLogPas.Controls.Add(this.txtLogin);
            this.panelLogPas.Controls.Add(this.lblPassword);
            this.panelLogPas.Controls.Add(this.txtPassword);
            this.panelLogPas.Location = new System.Drawing.Point(0, 112);
            this.panelLogPas.Name = "panelLogPas";
            this.panelLogPas.Size = new System.Drawing.Size(396, 56);
            this.panelLogPas.TabIndex = 4;
            // 
            // lblLogin
            // 
            this.lblLogin.Location = new System.Drawing.Point(3, 6);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(110, 13);
            this.lblLogin.Text = "Login:";
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(120, 3);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(270, 20);
            this.txtLogin.TabIndex = 0;
            this.txtLogin.TextChanged += new System.EventHandler(this.OnFieldChangedHandler);
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(3, 34);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(110, 13);
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(120, 31);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(270, 20);
            this.txtPassword.TabIndex = 1;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.TextChanged += new System.EventHandler(this.OnFieldChangedHandler);
            // 
            // panelDatabase
            // 
            this.panelDatabase.Controls.Add(this.lblDatabase);
            this.panelDatabase.Controls.Add(this.cmbDatabase);
            this.panelDatabase.Location = new System.Drawing.Point(0, 168);
            this.panelDatabase.Name = "panelDatabase";
            this.panelDatabase.Size = new System.Drawing.Size(396, 28);
            this.panelDatabase.TabIndex = 5;
            // 
            // lblDatabase
            // 
            this.lblDatabase.Location = new System.Drawing.Point(3, 6);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(110, 13);
            this.lblDatabase.Text = "Database:";
            // 
            // cmbDatabase
            // 
            this.cmbDatabase.Location = new System.Drawing.Point(120, 3);
            this.cmbDatabase.Name = "cmbDatabase";
            this.cmbDatabase.Size = new System.Drawing.Size(270, 21);
            this.cmbDatabase.TabIndex = 0;
            this.cmbDatabase.DropDown += new System.EventHandler(this.OnDatabaseDropDownHandler);
            this.cmbDatabase.TextChanged += new System.EventHandler(this.OnFieldChangedHandler);
            // 
            // lblConnectionStringIsNotValid
            // 
            this.lblConnectionStringIsNotValid.ForeColor = System.Drawing.Color.Red;
            this.lblConnectionStringIsNotValid.Location = new System.Drawing.Point(3, 206);
            this.lblConnectionStringIsNotValid.Name = "lblConnectionStringIsNotValid";
            this.lblConnectionStringIsNotValid.Size = new System.Drawing.Size(387, 26);
            this.lblConnectionStringIsNotValid.Text = "The connection string is not valid. Open the editor to correct it.";
            this.lblConnectionStringIsNotValid.Visible = false;
            // 
            // btnEditConnectionString
            // 
            this.btnEditConnectionString.Location = new System.Drawing.Point(3, 254);
            this.btnEditConnectionString.Name = "btnEditConnectionString";
            this.btnEditConnectionString.Size = new System.Drawing.Size(90, 23);
            this.btnEditConnectionString.TabIndex = 6;
            this.btnEditConnectionString.Text = "Edit...";
            this.btnEditConnectionString.Click += new System.EventHandler(this.OnEditConnectionStringHandler);
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Location = new System.Drawing.Point(99, 254);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(110, 23);
            this.btnTestConnection.TabIndex = 7;
            this.btnTestConnection.Text = "Test Connection";
            this.btnTestConnection.Click += new System.EventHandler(this.OnTestConnectionHandler);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(234, 254);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(315, 254);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            // 
            // ConnectionStringWizardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblDatabaseType);
            this.Controls.Add(this.cmbDatabaseType);
            this.Controls.Add(this.lblServerName);
            this.Controls.Add(this.txtServerName);
            this.Controls.Add(this.panelAuthorization);
            this.Controls.Add(this.panelPort);
            this.Controls.Add(this.panelLogPas);
            this.Controls.Add(this.panelDatabase);
            this.Controls.Add(this.lblConnectionStringIsNotValid);
            this.Controls.Add(this.btnEditConnectionString);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Name = "ConnectionStringWizardView";
            this.Size = new System.Drawing.Size(396, 283);
            this.Load += new System.EventHandler(this.OnLoadHandler);
            this.panelAuthorization.ResumeLayout(false);
            this.panelPort.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.panelLogPas.ResumeLayout(false);
            this.panelLogPas.PerformLayout();
            this.panelDatabase.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblDatabaseType;
        private System.Windows.Forms.ComboBox cmbDatabaseType;
        private System.Windows.Forms.Label lblServerName;
        private System.Windows.Forms.TextBox txtServerName;
        private System.Windows.Forms.Panel panelAuthorization;
        private System.Windows.Forms.Label lblAuthorization;
        private System.Windows.Forms.ComboBox cmbAuthorization;
        private System.Windows.Forms.Panel panelPort;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.Panel panelLogPas;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Panel panelDatabase;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.ComboBox cmbDatabase;
        private System.Windows.Forms.Label lblConnectionStringIsNotValid;
        private System.Windows.Forms.Button btnEditConnectionString;
        private System.Windows.Forms.Button btnTestConnection;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
