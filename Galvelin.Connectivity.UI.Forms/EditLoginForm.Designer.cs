namespace Galvelin.Connectivity.UI.Forms
{
    using DevExpress.Utils.Behaviors;

    partial class EditLoginForm
    {
        private System.ComponentModel.IContainer components;
        private BehaviorManager behaviorManager1;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditLoginForm));
            this.lytLogin = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMainButtons = new System.Windows.Forms.Panel();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.gbLogin = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbPostOfficeType = new DevExpress.XtraEditors.LookUpEdit();
            this.tbLoginPassword = new DevExpress.XtraEditors.TextEdit();
            this.tbLoginName = new DevExpress.XtraEditors.TextEdit();
            this.lblLoginPassword = new System.Windows.Forms.Label();
            this.lblLoginName = new System.Windows.Forms.Label();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.lblCustomUrl = new System.Windows.Forms.Label();
            this.hteUrl = new DevExpress.XtraEditors.HyperLinkEdit();
            this.meLicenses = new DevExpress.XtraEditors.MemoEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.gbPersonalProfile = new System.Windows.Forms.GroupBox();
            this.tePPLoginPassword = new DevExpress.XtraEditors.TextEdit();
            this.tePPLoginName = new DevExpress.XtraEditors.TextEdit();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblPPPassword = new System.Windows.Forms.Label();
            this.lblPPLogin = new System.Windows.Forms.Label();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.lytLogin.SuspendLayout();
            this.pnlMainButtons.SuspendLayout();
            this.gbLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPostOfficeType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLoginPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLoginName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hteUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.meLicenses.Properties)).BeginInit();
            this.gbPersonalProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tePPLoginPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePPLoginName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // lytLogin
            // 
            this.lytLogin.AutoSize = true;
            this.lytLogin.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lytLogin.ColumnCount = 2;
            this.lytLogin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.lytLogin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 91F));
            this.lytLogin.Controls.Add(this.pnlMainButtons, 1, 0);
            this.lytLogin.Controls.Add(this.gbLogin, 0, 0);
            this.lytLogin.Controls.Add(this.gbPersonalProfile, 0, 1);
            this.lytLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lytLogin.Location = new System.Drawing.Point(0, 0);
            this.lytLogin.Margin = new System.Windows.Forms.Padding(2);
            this.lytLogin.Name = "lytLogin";
            this.lytLogin.RowCount = 2;
            this.lytLogin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.lytLogin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.lytLogin.Size = new System.Drawing.Size(613, 402);
            this.lytLogin.TabIndex = 0;
            // 
            // pnlMainButtons
            // 
            this.pnlMainButtons.Controls.Add(this.btnClose);
            this.pnlMainButtons.Controls.Add(this.btnSave);
            this.pnlMainButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMainButtons.Location = new System.Drawing.Point(524, 3);
            this.pnlMainButtons.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pnlMainButtons.Name = "pnlMainButtons";
            this.pnlMainButtons.Size = new System.Drawing.Size(87, 235);
            this.pnlMainButtons.TabIndex = 3;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(0, 42);
            this.btnClose.Margin = new System.Windows.Forms.Padding(2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Cancel";
            this.btnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(0, 14);
            this.btnSave.Margin = new System.Windows.Forms.Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // gbLogin
            // 
            this.gbLogin.Controls.Add(this.label2);
            this.gbLogin.Controls.Add(this.cbPostOfficeType);
            this.gbLogin.Controls.Add(this.tbLoginPassword);
            this.gbLogin.Controls.Add(this.tbLoginName);
            this.gbLogin.Controls.Add(this.lblLoginPassword);
            this.gbLogin.Controls.Add(this.lblLoginName);
            this.gbLogin.Controls.Add(this.splitContainer);
            this.gbLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbLogin.Location = new System.Drawing.Point(14, 14);
            this.gbLogin.Margin = new System.Windows.Forms.Padding(14);
            this.gbLogin.Name = "gbLogin";
            this.gbLogin.Padding = new System.Windows.Forms.Padding(14, 0, 14, 14);
            this.gbLogin.Size = new System.Drawing.Size(494, 213);
            this.gbLogin.TabIndex = 1;
            this.gbLogin.TabStop = false;
            this.gbLogin.Text = "Enter your credentials for Post Office";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 74);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 29;
            this.label2.Text = "Post Office:";
            // 
            // cbPostOfficeType
            // 
            this.cbPostOfficeType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.cbPostOfficeType.CausesValidation = false;
            this.cbPostOfficeType.Location = new System.Drawing.Point(132, 71);
            this.cbPostOfficeType.Margin = new System.Windows.Forms.Padding(2);
            this.cbPostOfficeType.Name = "cbPostOfficeType";
            this.cbPostOfficeType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPostOfficeType.Properties.NullText = "";
            this.cbPostOfficeType.Properties.ShowFooter = false;
            this.cbPostOfficeType.Size = new System.Drawing.Size(348, 20);
            this.cbPostOfficeType.TabIndex = 3;
            this.cbPostOfficeType.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.tbTextEdit_InvalidValue);
            this.cbPostOfficeType.TextChanged += new System.EventHandler(this.cbPostOfficeType_TextChanged);
            this.cbPostOfficeType.Validating += new System.ComponentModel.CancelEventHandler(this.textEdit_Validating);
            // 
            // tbLoginPassword
            // 
            this.tbLoginPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbLoginPassword.CausesValidation = false;
            this.tbLoginPassword.Location = new System.Drawing.Point(132, 47);
            this.tbLoginPassword.Margin = new System.Windows.Forms.Padding(2);
            this.tbLoginPassword.Name = "tbLoginPassword";
            this.tbLoginPassword.Properties.Mask.EditMask = "*";
            this.tbLoginPassword.Properties.UseSystemPasswordChar = true;
            this.tbLoginPassword.Size = new System.Drawing.Size(348, 20);
            this.tbLoginPassword.TabIndex = 2;
            this.tbLoginPassword.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.tbTextEdit_InvalidValue);
            this.tbLoginPassword.TextChanged += new System.EventHandler(this.component_TextChanged);
            this.tbLoginPassword.Validating += new System.ComponentModel.CancelEventHandler(this.textEdit_Validating);
            // 
            // tbLoginName
            // 
            this.tbLoginName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbLoginName.CausesValidation = false;
            this.tbLoginName.Location = new System.Drawing.Point(132, 23);
            this.tbLoginName.Margin = new System.Windows.Forms.Padding(2);
            this.tbLoginName.Name = "tbLoginName";
            this.tbLoginName.Size = new System.Drawing.Size(348, 20);
            this.tbLoginName.TabIndex = 1;
            this.tbLoginName.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.tbTextEdit_InvalidValue);
            this.tbLoginName.TextChanged += new System.EventHandler(this.component_TextChanged);
            this.tbLoginName.Validating += new System.ComponentModel.CancelEventHandler(this.textEdit_Validating);
            // 
            // lblLoginPassword
            // 
            this.lblLoginPassword.AutoSize = true;
            this.lblLoginPassword.Location = new System.Drawing.Point(15, 50);
            this.lblLoginPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblLoginPassword.Name = "lblLoginPassword";
            this.lblLoginPassword.Size = new System.Drawing.Size(56, 13);
            this.lblLoginPassword.TabIndex = 28;
            this.lblLoginPassword.Text = "Password:";
            // 
            // lblLoginName
            // 
            this.lblLoginName.AutoSize = true;
            this.lblLoginName.Location = new System.Drawing.Point(14, 26);
            this.lblLoginName.Margin = new System.Windows.Forms.Padding(2);
            this.lblLoginName.Name = "lblLoginName";
            this.lblLoginName.Size = new System.Drawing.Size(36, 13);
            this.lblLoginName.TabIndex = 27;
            this.lblLoginName.Text = "Login:";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitContainer.Location = new System.Drawing.Point(14, 93);
            this.splitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.lblCustomUrl);
            this.splitContainer.Panel1.Controls.Add(this.hteUrl);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.AutoScroll = true;
            this.splitContainer.Panel2.Controls.Add(this.meLicenses);
            this.splitContainer.Panel2.Controls.Add(this.label1);
            this.splitContainer.Size = new System.Drawing.Size(466, 106);
            this.splitContainer.SplitterDistance = 25;
            this.splitContainer.SplitterWidth = 2;
            this.splitContainer.TabIndex = 11;
            // 
            // lblCustomUrl
            // 
            this.lblCustomUrl.AutoSize = true;
            this.lblCustomUrl.Location = new System.Drawing.Point(1, 5);
            this.lblCustomUrl.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.lblCustomUrl.Name = "lblCustomUrl";
            this.lblCustomUrl.Size = new System.Drawing.Size(97, 13);
            this.lblCustomUrl.TabIndex = 47;
            this.lblCustomUrl.Text = "Web services URI:";
            // 
            // hteUrl
            // 
            this.hteUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.hteUrl.CausesValidation = false;
            this.hteUrl.Location = new System.Drawing.Point(118, 2);
            this.hteUrl.Margin = new System.Windows.Forms.Padding(2);
            this.hteUrl.Name = "hteUrl";
            this.hteUrl.Properties.StartKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None);
            this.hteUrl.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.hteUrl.Size = new System.Drawing.Size(348, 20);
            this.hteUrl.TabIndex = 4;
            this.hteUrl.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.hteUrl_InvalidValue);
            this.hteUrl.TextChanged += new System.EventHandler(this.component_TextChanged);
            this.hteUrl.Validating += new System.ComponentModel.CancelEventHandler(this.hteUrl_Validating);
            // 
            // meLicenses
            // 
            this.meLicenses.CausesValidation = false;
            this.meLicenses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.meLicenses.Location = new System.Drawing.Point(0, 20);
            this.meLicenses.Margin = new System.Windows.Forms.Padding(5);
            this.meLicenses.Name = "meLicenses";
            this.meLicenses.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.meLicenses.Size = new System.Drawing.Size(466, 59);
            this.meLicenses.TabIndex = 5;
            this.meLicenses.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.tbTextEdit_InvalidValue);
            this.meLicenses.TextChanged += new System.EventHandler(this.meLicenses_TextChanged);
            this.meLicenses.Validating += new System.ComponentModel.CancelEventHandler(this.textEdit_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 2, 2, 5);
            this.label1.Size = new System.Drawing.Size(246, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Your Health Authority licenses (comma separated):";
            // 
            // gbPersonalProfile
            // 
            this.gbPersonalProfile.Controls.Add(this.tePPLoginPassword);
            this.gbPersonalProfile.Controls.Add(this.tePPLoginName);
            this.gbPersonalProfile.Controls.Add(this.lblInfo);
            this.gbPersonalProfile.Controls.Add(this.lblPPPassword);
            this.gbPersonalProfile.Controls.Add(this.lblPPLogin);
            this.gbPersonalProfile.Cursor = System.Windows.Forms.Cursors.Default;
            this.gbPersonalProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPersonalProfile.Location = new System.Drawing.Point(14, 246);
            this.gbPersonalProfile.Margin = new System.Windows.Forms.Padding(14, 5, 14, 14);
            this.gbPersonalProfile.Name = "gbPersonalProfile";
            this.gbPersonalProfile.Padding = new System.Windows.Forms.Padding(0);
            this.gbPersonalProfile.Size = new System.Drawing.Size(494, 142);
            this.gbPersonalProfile.TabIndex = 2;
            this.gbPersonalProfile.TabStop = false;
            this.gbPersonalProfile.Text = "Enter your credentials for DoH Personal Profile";
            // 
            // tePPLoginPassword
            // 
            this.tePPLoginPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.tePPLoginPassword.Location = new System.Drawing.Point(132, 109);
            this.tePPLoginPassword.Margin = new System.Windows.Forms.Padding(2);
            this.tePPLoginPassword.Name = "tePPLoginPassword";
            this.tePPLoginPassword.Properties.UseSystemPasswordChar = true;
            this.tePPLoginPassword.Size = new System.Drawing.Size(348, 20);
            this.tePPLoginPassword.TabIndex = 2;
            // 
            // tePPLoginName
            // 
            this.tePPLoginName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.tePPLoginName.Location = new System.Drawing.Point(132, 85);
            this.tePPLoginName.Margin = new System.Windows.Forms.Padding(2);
            this.tePPLoginName.Name = "tePPLoginName";
            this.tePPLoginName.Size = new System.Drawing.Size(348, 20);
            this.tePPLoginName.TabIndex = 1;
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblInfo.Location = new System.Drawing.Point(14, 22);
            this.lblInfo.Margin = new System.Windows.Forms.Padding(20, 9, 0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(477, 61);
            this.lblInfo.TabIndex = 43;
            this.lblInfo.Text = "You can enter credentials for DoH Personal Profile to enable automatic validation of your Person.Register transactions.\r\n\r\nOtherwise keep the fields below empty.";
            // 
            // lblPPPassword
            // 
            this.lblPPPassword.AutoSize = true;
            this.lblPPPassword.Location = new System.Drawing.Point(14, 112);
            this.lblPPPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPPPassword.Name = "lblPPPassword";
            this.lblPPPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPPPassword.TabIndex = 2;
            this.lblPPPassword.Text = "Password:";
            // 
            // lblPPLogin
            // 
            this.lblPPLogin.AutoSize = true;
            this.lblPPLogin.Location = new System.Drawing.Point(15, 88);
            this.lblPPLogin.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPPLogin.Name = "lblPPLogin";
            this.lblPPLogin.Size = new System.Drawing.Size(36, 13);
            this.lblPPLogin.TabIndex = 1;
            this.lblPPLogin.Text = "Login:";
            // 
            // EditLoginForm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(613, 402);
            this.Controls.Add(this.lytLogin);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(254)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(438, 180);
            this.Name = "EditLoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Post Office Login";
            this.Load += new System.EventHandler(this.EditLoginForm_Load);
            this.lytLogin.ResumeLayout(false);
            this.pnlMainButtons.ResumeLayout(false);
            this.gbLogin.ResumeLayout(false);
            this.gbLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPostOfficeType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLoginPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLoginName.Properties)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hteUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.meLicenses.Properties)).EndInit();
            this.gbPersonalProfile.ResumeLayout(false);
            this.gbPersonalProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tePPLoginPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePPLoginName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel lytLogin;
        private System.Windows.Forms.GroupBox gbLogin;
        private DevExpress.XtraEditors.TextEdit tbLoginName;
        private System.Windows.Forms.Label lblLoginName;
        private DevExpress.XtraEditors.TextEdit tbLoginPassword;
        private System.Windows.Forms.Label lblLoginPassword;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private System.Windows.Forms.GroupBox gbPersonalProfile;
        private DevExpress.XtraEditors.TextEdit tePPLoginName;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblPPPassword;
        private System.Windows.Forms.Label lblPPLogin;
        private DevExpress.XtraEditors.TextEdit tePPLoginPassword;
        private System.Windows.Forms.Panel pnlMainButtons;
        private System.Windows.Forms.SplitContainer splitContainer;
        private DevExpress.XtraEditors.MemoEdit meLicenses;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.LookUpEdit cbPostOfficeType;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.HyperLinkEdit hteUrl;
        private System.Windows.Forms.Label lblCustomUrl;
    }
}
