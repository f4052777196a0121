namespace Galvelin.Submission.UI.PostOfficeLogins
{
    partial class GMViewLogin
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GMViewLogin));
            this.groupCredentials = new System.Windows.Forms.GroupBox();
            this.lblCustomPostOfficeWebServiceUri = new System.Windows.Forms.Label();
            this.txtCustomPostOfficeWebServiceUri = new System.Windows.Forms.TextBox();
            this.cbPostOfficeEnvironments = new System.Windows.Forms.ComboBox();
            this.lblPostOffice = new System.Windows.Forms.Label();
            this.lblHealthAuthorityLicenses = new System.Windows.Forms.Label();
            this.txtHealthAuthorityLicenses = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.groupDohCredentials = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtDohPassword = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtDohLogin = new System.Windows.Forms.TextBox();
            this.groupCredentials.SuspendLayout();
            this.groupDohCredentials.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupCredentials
            // 
            this.groupCredentials.Controls.Add(this.lblCustomPostOfficeWebServiceUri);
            this.groupCredentials.Controls.Add(this.txtCustomPostOfficeWebServiceUri);
            this.groupCredentials.Controls.Add(this.cbPostOfficeEnvironments);
            this.groupCredentials.Controls.Add(this.lblPostOffice);
            this.groupCredentials.Controls.Add(this.lblHealthAuthorityLicenses);
            this.groupCredentials.Controls.Add(this.txtHealthAuthorityLicenses);
            this.groupCredentials.Controls.Add(this.label3);
            this.groupCredentials.Controls.Add(this.txtPassword);
            this.groupCredentials.Controls.Add(this.label2);
            this.groupCredentials.Controls.Add(this.txtLogin);
            this.groupCredentials.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupCredentials.Location = new System.Drawing.Point(33, 21);
            this.groupCredentials.Margin = new System.Windows.Forms.Padding(24, 12, 24, 12);
            this.groupCredentials.Name = "groupCredentials";
            this.groupCredentials.Padding = new System.Windows.Forms.Padding(4);
            this.groupCredentials.Size = new System.Drawing.Size(469, 239);
            this.groupCredentials.TabIndex = 0;
            this.groupCredentials.TabStop = false;
            this.groupCredentials.Text = "Enter your credentials to login to Post Office";
            // 
            // lblCustomPostOfficeWebServiceUri
            // 
            this.lblCustomPostOfficeWebServiceUri.AutoSize = true;
            this.lblCustomPostOfficeWebServiceUri.Location = new System.Drawing.Point(28, 111);
            this.lblCustomPostOfficeWebServiceUri.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblCustomPostOfficeWebServiceUri.Name = "lblCustomPostOfficeWebServiceUri";
            this.lblCustomPostOfficeWebServiceUri.Size = new System.Drawing.Size(118, 13);
            this.lblCustomPostOfficeWebServiceUri.TabIndex = 41;
            this.lblCustomPostOfficeWebServiceUri.Text = "Test web services URI:";
            this.lblCustomPostOfficeWebServiceUri.Visible = false;
            // 
            // txtCustomPostOfficeWebServiceUri
            // 
            this.txtCustomPostOfficeWebServiceUri.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustomPostOfficeWebServiceUri.Location = new System.Drawing.Point(152, 108);
            this.txtCustomPostOfficeWebServiceUri.Margin = new System.Windows.Forms.Padding(6, 6, 0, 0);
            this.txtCustomPostOfficeWebServiceUri.Name = "txtCustomPostOfficeWebServiceUri";
            this.txtCustomPostOfficeWebServiceUri.Size = new System.Drawing.Size(289, 20);
            this.txtCustomPostOfficeWebServiceUri.TabIndex = 40;
            this.txtCustomPostOfficeWebServiceUri.Visible = false;
            // 
            // cbPostOfficeEnvironments
            // 
            this.cbPostOfficeEnvironments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPostOfficeEnvironments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPostOfficeEnvironments.FormattingEnabled = true;
            this.cbPostOfficeEnvironments.Location = new System.Drawing.Point(152, 81);
            this.cbPostOfficeEnvironments.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.cbPostOfficeEnvironments.Name = "cbPostOfficeEnvironments";
            this.cbPostOfficeEnvironments.Size = new System.Drawing.Size(289, 21);
            this.cbPostOfficeEnvironments.TabIndex = 2;
            this.cbPostOfficeEnvironments.SelectedIndexChanged += new System.EventHandler(this.cbPostOfficeEnvironments_SelectedIndexChanged);
            // 
            // lblPostOffice
            // 
            this.lblPostOffice.AutoSize = true;
            this.lblPostOffice.Location = new System.Drawing.Point(28, 84);
            this.lblPostOffice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPostOffice.Name = "lblPostOffice";
            this.lblPostOffice.Size = new System.Drawing.Size(62, 13);
            this.lblPostOffice.TabIndex = 39;
            this.lblPostOffice.Text = "Post Office:";
            // 
            // lblHealthAuthorityLicenses
            // 
            this.lblHealthAuthorityLicenses.AutoSize = true;
            this.lblHealthAuthorityLicenses.Location = new System.Drawing.Point(28, 140);
            this.lblHealthAuthorityLicenses.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
            this.lblHealthAuthorityLicenses.Name = "lblHealthAuthorityLicenses";
            this.lblHealthAuthorityLicenses.Size = new System.Drawing.Size(248, 13);
            this.lblHealthAuthorityLicenses.TabIndex = 38;
            this.lblHealthAuthorityLicenses.Text = "Your Health Authority Licenses (comma separated):";
            // 
            // txtHealthAuthorityLicenses
            // 
            this.txtHealthAuthorityLicenses.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtHealthAuthorityLicenses.Location = new System.Drawing.Point(28, 159);
            this.txtHealthAuthorityLicenses.Margin = new System.Windows.Forms.Padding(24, 6, 24, 12);
            this.txtHealthAuthorityLicenses.Multiline = true;
            this.txtHealthAuthorityLicenses.Name = "txtHealthAuthorityLicenses";
            this.txtHealthAuthorityLicenses.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtHealthAuthorityLicenses.Size = new System.Drawing.Size(413, 64);
            this.txtHealthAuthorityLicenses.TabIndex = 3;
            this.txtHealthAuthorityLicenses.TextChanged += new System.EventHandler(this.OnTxtHealthAuthorityLicensesTextChangedHandler);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 58);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 36;
            this.label3.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPassword.Location = new System.Drawing.Point(152, 55);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(289, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 32);
            this.label2.Margin = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 34;
            this.label2.Text = "Login:";
            // 
            // txtLogin
            // 
            this.txtLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogin.Location = new System.Drawing.Point(152, 29);
            this.txtLogin.Margin = new System.Windows.Forms.Padding(24, 12, 24, 0);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(289, 20);
            this.txtLogin.TabIndex = 0;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.Location = new System.Drawing.Point(526, 21);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(0, 12, 24, 0);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "&Save";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(526, 50);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "&Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // groupDohCredentials
            // 
            this.groupDohCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupDohCredentials.Controls.Add(this.label8);
            this.groupDohCredentials.Controls.Add(this.label6);
            this.groupDohCredentials.Controls.Add(this.txtDohPassword);
            this.groupDohCredentials.Controls.Add(this.label7);
            this.groupDohCredentials.Controls.Add(this.txtDohLogin);
            this.groupDohCredentials.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupDohCredentials.Location = new System.Drawing.Point(33, 278);
            this.groupDohCredentials.Margin = new System.Windows.Forms.Padding(24, 6, 24, 12);
            this.groupDohCredentials.Name = "groupDohCredentials";
            this.groupDohCredentials.Padding = new System.Windows.Forms.Padding(4);
            this.groupDohCredentials.Size = new System.Drawing.Size(469, 162);
            this.groupDohCredentials.TabIndex = 6;
            this.groupDohCredentials.TabStop = false;
            this.groupDohCredentials.Text = "Enter your credentials for DoH Personal Profile Access";
            this.groupDohCredentials.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(28, 29);
            this.label8.Margin = new System.Windows.Forms.Padding(24, 12, 0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(386, 52);
            this.label8.TabIndex = 42;
            this.label8.Text = "You can enter credentials for DoH Personal Profile Access if you want to enable \r\nautomatic validation of your Person.Register transactions.\r\n\r\nOtherwise keep fields below empty.";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(28, 122);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 13);
            this.label6.TabIndex = 36;
            this.label6.Text = "Password:";
            // 
            // txtDohPassword
            // 
            this.txtDohPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDohPassword.Location = new System.Drawing.Point(152, 119);
            this.txtDohPassword.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.txtDohPassword.Name = "txtDohPassword";
            this.txtDohPassword.PasswordChar = '*';
            this.txtDohPassword.Size = new System.Drawing.Size(289, 20);
            this.txtDohPassword.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(28, 96);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(36, 13);
            this.label7.TabIndex = 34;
            this.label7.Text = "Login:";
            // 
            // txtDohLogin
            // 
            this.txtDohLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDohLogin.Location = new System.Drawing.Point(152, 93);
            this.txtDohLogin.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
            this.txtDohLogin.Name = "txtDohLogin";
            this.txtDohLogin.Size = new System.Drawing.Size(289, 20);
            this.txtDohLogin.TabIndex = 0;
            // 
            // GMViewLogin
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(634, 461);
            this.Controls.Add(this.groupDohCredentials);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.groupCredentials);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GMViewLogin";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login to Post Office";
            this.Load += new System.EventHandler(this.GMViewLogin_Load);
            this.groupCredentials.ResumeLayout(false);
            this.groupCredentials.PerformLayout();
            this.groupDohCredentials.ResumeLayout(false);
            this.groupDohCredentials.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupCredentials;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.Label lblHealthAuthorityLicenses;
        private System.Windows.Forms.TextBox txtHealthAuthorityLicenses;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.ComboBox cbPostOfficeEnvironments;
        private System.Windows.Forms.Label lblPostOffice;
        private System.Windows.Forms.Label lblCustomPostOfficeWebServiceUri;
        private System.Windows.Forms.TextBox txtCustomPostOfficeWebServiceUri;
        private System.Windows.Forms.GroupBox groupDohCredentials;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtDohPassword;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtDohLogin;
    }
}
