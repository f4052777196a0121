/*
 * A WinForms user control for typing a license key and showing the outcome of validating it. The
 * host wires the Initialize and ValidateLicense events; on load and on Activate, whatever the
 * handler returns is handed to a WaitForm, which is shown modally. The other side then writes
 * results back through StatusPicture, StatusMessage, IsValid and OrganizationLicenses. IsValid and
 * IsUpdateMode together decide the close button's caption, and IsValid alone decides the dialog
 * result when the host form closes. Any exception from a handler or action is logged in full, and
 * the user sees only a generic warning box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Galvelin.Common.Licensing.UI.WinForms.Views.Contracts;
using Galvelin.Common.Licensing.UI.Entities;
using Galvelin.Common.Licensing.UI.Properties;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Galvelin.Common.UI.WinForms;
using Galvelin.Common.UI.WinForms.Extensions;

namespace Galvelin.Common.Licensing.UI.WinForms.Views
    {
    public class LicenseEnterView : UserControl, ILicenseEnterView
        {
        /// <summary>
        /// Button captions: the ampersand in UPDATE makes Alt+U the mnemonic, as the designer's
        /// "&amp;Activate" does for Alt+A.
        /// </summary>
        private static readonly string             START = "Start";
        private static readonly string             CLOSE = "Close";
        private static readonly string             UPDATE = "&Update";

        /// <summary>
        /// Backing value for StatusPicture; its enum name is the key used to look up the icon in
        /// validationImageList.
        /// </summary>
        private ValidationStatusIconsEnum _statusPicture;
        private Action                    _settingsAction;
        private bool                      _isValid;

        public LicenseEnterView()
            {
            this.InitializeComponent();
            this.FillImageList();
            }

        public event ValidateLicenseHandler       ValidateLicense;
        public event InitializeLicenseEnterHandler Initialize;

        public string LicenseKey
            {
            get { return this.txtLicenseKey.Text; }
            set { this.txtLicenseKey.Text = value; }
            }

        public IList<string> OrganizationLicenses
            {
            get
                {
                // Blank or whitespace-only text gives null, not an empty list; otherwise the text
                // is split on ';' without trimming, so "a;b" gives ["a", "b"].
                if (String.IsNullOrWhiteSpace(this.txtOrganizationLicenses.Text))
                    return null;

                return this.txtOrganizationLicenses.Text
                           .Split(';')
                           .ToList();
                }
            set
                {
                // A null or empty list clears the box; otherwise the items are joined with ", ",
                // so ["a", "b"] shows as "a, b".
                this.txtOrganizationLicenses.Text = !value.IsNullOrEmpty()
                        ? string.Join(", ", value)
                        : string.Empty;
                }
            }

        public ValidationStatusIconsEnum StatusPicture
            {
            get { return this._statusPicture; }
            set
                {
                this._statusPicture = value;
                // The lookup uses the same enum names FillImageList added; a name with no image
                // yields null from the ImageList, which clears the picture.
                this.picStatus.Image = this.validationImageList.Images[this._statusPicture.ToString()];
                }
            }

        public string StatusMessage
            {
            get { return this.lblResult.Text; }
            set { this.lblResult.Text = value; }
            }

        public bool IsValid
            {
            get { return this._isValid; }
            set
                {
                this._isValid = value;
                // The caption is recomputed only here, so IsUpdateMode must already be set before
                // IsValid is assigned. For example, IsValid = true after SetUpdateMode gives
                // "Close", and before it gives "Start".
                this.cmdClose.Text = value && !this.IsUpdateMode
                        ? START
                        : CLOSE;
                }
            }

        public bool IsUpdateMode { get; private set; }

        public void SetSettingsAction(Action settingsAction)
            {
            // The link is shown only when a real action is supplied; passing null hides it again.
            this.linkSettings.Visible = settingsAction != null;

            this._settingsAction = settingsAction;
            }

        public void SetUpdateMode()
            {
            // This hides the link whatever SetSettingsAction did earlier, but a later
            // SetSettingsAction call would show it again.
            this.linkSettings.Visible = false;
            this.cmdActivate.Text = UPDATE;
            this.IsUpdateMode = true;
            }

        public void SetProductName(string productName)
            {
            // This fills the designer's "{0}" placeholder; once replaced, the placeholder is gone,
            // so later calls leave the first product name in place.
            this.groupLicenseInet.Text = String.Format(this.groupLicenseInet.Text, productName);
            }

        private void OnControlLoadHandler(object sender, EventArgs e)
            {
            // Skips the Initialize handler while the control is hosted in the Visual Studio
            // designer.
            if (this.DesignMode)
                return;

            try
                {
                // This runs only when a handler is subscribed; ShowDialog blocks until the
                // WaitForm closes, and using disposes it afterwards.
                if (this.Initialize != null)
                    using (var waitForm = new WaitForm(this.Initialize()))
                        waitForm.ShowDialog();
                }
            catch (Exception ex)
                {
                LoggingService.Log.Error(ex.ToString());

                MessageBox.Show(Messages.ExceptionMessage, Messages.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

        private void OnCloseHandler(object sender, EventArgs e)
            {
            try
                {
                // DialogResult is set before Close so that the code which opened the host form
                // with ShowDialog receives OK only when IsValid is true, and Cancel otherwise.
                var parentForm = this.GetHostForm();
                parentForm.DialogResult = this.IsValid
                                              ? DialogResult.OK
                                              : DialogResult.Cancel;

                parentForm.Close();
                }
            catch (Exception ex)
                {
                LoggingService.Log.Error(ex.ToString());

                MessageBox.Show(Messages.ExceptionMessage, Messages.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

        private void OnActivateLicenseHandler(object sender, EventArgs e)
            {
            try
                {
                // Same modal wait pattern as on load, this time driven by the Activate button.
                if (this.ValidateLicense != null)
                    using (var waitForm = new WaitForm(this.ValidateLicense()))
                        waitForm.ShowDialog();
                }
            catch (Exception ex)
                {
                LoggingService.Log.Error(ex.ToString());

                MessageBox.Show(Messages.ExceptionMessage, Messages.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

        private void OnLinkSettingsLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
            {
            try
                {
                // Does nothing when no settings action has been set.
                this._settingsAction?.Invoke();
                }
            catch (Exception ex)
                {
                LoggingService.Log.Error(ex.ToString());

                MessageBox.Show(Messages.ExceptionMessage, Messages.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

        /// <summary>
        /// Keys are the enum names that StatusPicture looks up; the constructor calls this right
        /// after InitializeComponent, because that is where the image list is created.
        /// </summary>
        private void FillImageList()
            {
            this.validationImageList.Images.Add(ValidationStatusIconsEnum.Broken.ToString(), Resources.certificate_broken);
            this.validationImageList.Images.Add(ValidationStatusIconsEnum.Error.ToString(), Resources.certificate_error);
            this.validationImageList.Images.Add(ValidationStatusIconsEnum.Information.ToString(), Resources.certificate_information);
            this.validationImageList.Images.Add(ValidationStatusIconsEnum.Ok.ToString(), Resources.certificate_ok);
            this.validationImageList.Images.Add(ValidationStatusIconsEnum.Refresh.ToString(), Resources.certificate_refresh);
            this.validationImageList.Images.Add(ValidationStatusIconsEnum.Warning.ToString(), Resources.certificate_warning);
            }
        #region Designer
        
        /// <summary>
        /// Disposes the designer's component container, which owns the image list, then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (this.components != null))
                {
                this.components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// Designer layout: the group box title carries the "{0}" placeholder that SetProductName
        /// fills.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            this.groupLicenseInet = new System.Windows.Forms.GroupBox();
            this.txtOrganizationLicenses = new System.Windows.Forms.TextBox();
            this.lblOrganizationLicenses = new System.Windows.Forms.Label();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.lblLicenseKey = new System.Windows.Forms.Label();
            this.cmdActivate = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.lblResult = new System.Windows.Forms.Label();
            this.validationImageList = new System.Windows.Forms.ImageList(this.components);
            this.panelResult = new System.Windows.Forms.Panel();
            this.picStatus = new System.Windows.Forms.PictureBox();
            this.linkSettings = new System.Windows.Forms.LinkLabel();
            this.groupLicenseInet.SuspendLayout();
            this.panelResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // groupLicenseInet
            // 
            this.groupLicenseInet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupLicenseInet.Controls.Add(this.txtOrganizationLicenses);
            this.groupLicenseInet.Controls.Add(this.lblOrganizationLicenses);
            this.groupLicenseInet.Controls.Add(this.txtLicenseKey);
            this.groupLicenseInet.Controls.Add(this.lblLicenseKey);
            this.groupLicenseInet.ForeColor = System.Drawing.Color.Black;
            this.groupLicenseInet.Location = new System.Drawing.Point(21, 11);
            this.groupLicenseInet.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.groupLicenseInet.Name = "groupLicenseInet";
            this.groupLicenseInet.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.groupLicenseInet.Size = new System.Drawing.Size(532, 179);
            this.groupLicenseInet.TabIndex = 3;
            this.groupLicenseInet.TabStop = false;
            this.groupLicenseInet.Text = "License Details for {0}";
            // 
            // txtOrganizationLicenses
            // 
            this.txtOrganizationLicenses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOrganizationLicenses.Location = new System.Drawing.Point(180, 66);
            this.txtOrganizationLicenses.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.txtOrganizationLicenses.Multiline = true;
            this.txtOrganizationLicenses.Name = "txtOrganizationLicenses";
            this.txtOrganizationLicenses.ReadOnly = true;
            this.txtOrganizationLicenses.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOrganizationLicenses.Size = new System.Drawing.Size(337, 101);
            this.txtOrganizationLicenses.TabIndex = 38;
            // 
            // lblOrganizationLicenses
            // 
            this.lblOrganizationLicenses.AutoSize = true;
            this.lblOrganizationLicenses.Location = new System.Drawing.Point(17, 69);
            this.lblOrganizationLicenses.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblOrganizationLicenses.Name = "lblOrganizationLicenses";
            this.lblOrganizationLicenses.Size = new System.Drawing.Size(145, 18);
            this.lblOrganizationLicenses.TabIndex = 39;
            this.lblOrganizationLicenses.Text = "Organization Licenses:";
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLicenseKey.Location = new System.Drawing.Point(180, 28);
            this.txtLicenseKey.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(337, 26);
            this.txtLicenseKey.TabIndex = 1;
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.AutoSize = true;
            this.lblLicenseKey.Location = new System.Drawing.Point(17, 31);
            this.lblLicenseKey.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(142, 18);
            this.lblLicenseKey.TabIndex = 37;
            this.lblLicenseKey.Text = "Software License Key:";
            // 
            // cmdActivate
            // 
            this.cmdActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdActivate.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.cmdActivate.Location = new System.Drawing.Point(572, 21);
            this.cmdActivate.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.cmdActivate.Name = "cmdActivate";
            this.cmdActivate.Size = new System.Drawing.Size(115, 37);
            this.cmdActivate.TabIndex = 4;
            this.cmdActivate.Text = "&Activate";
            this.cmdActivate.UseVisualStyleBackColor = true;
            this.cmdActivate.Click += new System.EventHandler(this.OnActivateLicenseHandler);
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdClose.Location = new System.Drawing.Point(572, 70);
            this.cmdClose.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(115, 37);
            this.cmdClose.TabIndex = 5;
            this.cmdClose.Text = "&Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.OnCloseHandler);
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblResult.Location = new System.Drawing.Point(0, 0);
            this.lblResult.Margin = new System.Windows.Forms.Padding(0);
            this.lblResult.MaximumSize = new System.Drawing.Size(570, 0);
            this.lblResult.MinimumSize = new System.Drawing.Size(0, 68);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(0, 68);
            this.lblResult.TabIndex = 11;
            this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // validationImageList
            // 
            this.validationImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.validationImageList.ImageSize = new System.Drawing.Size(32, 32);
            this.validationImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panelResult
            // 
            this.panelResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelResult.AutoScroll = true;
            this.panelResult.Controls.Add(this.lblResult);
            this.panelResult.Location = new System.Drawing.Point(95, 196);
            this.panelResult.Margin = new System.Windows.Forms.Padding(0);
            this.panelResult.Name = "panelResult";
            this.panelResult.Size = new System.Drawing.Size(592, 70);
            this.panelResult.TabIndex = 13;
            // 
            // picStatus
            // 
            this.picStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.picStatus.Location = new System.Drawing.Point(45, 213);
            this.picStatus.Name = "picStatus";
            this.picStatus.Size = new System.Drawing.Size(32, 32);
            this.picStatus.TabIndex = 12;
            this.picStatus.TabStop = false;
            // 
            // linkSettings
            // 
            this.linkSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkSettings.AutoSize = true;
            this.linkSettings.Location = new System.Drawing.Point(601, 119);
            this.linkSettings.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkSettings.Name = "linkSettings";
            this.linkSettings.Size = new System.Drawing.Size(57, 18);
            this.linkSettings.TabIndex = 71;
            this.linkSettings.TabStop = true;
            this.linkSettings.Text = "Settings";
            this.linkSettings.Visible = false;
            this.linkSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkSettingsLinkClickedHandler);
            // 
            // LicenseEnterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.linkSettings);
            this.Controls.Add(this.panelResult);
            this.Controls.Add(this.picStatus);
            this.Controls.Add(this.groupLicenseInet);
            this.Controls.Add(this.cmdActivate);
            this.Controls.Add(this.cmdClose);
            this.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "LicenseEnterView";
            this.Size = new System.Drawing.Size(705, 280);
            this.Load += new System.EventHandler(this.OnControlLoadHandler);
            this.groupLicenseInet.ResumeLayout(false);
            this.groupLicenseInet.PerformLayout();
            this.panelResult.ResumeLayout(false);
            this.panelResult.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            }
        #endregion

        #region Built Design

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupLicenseInet;
        private System.Windows.Forms.TextBox txtLicenseKey;
        private System.Windows.Forms.Label lblLicenseKey;
        private System.Windows.Forms.Button cmdActivate;
        private System.Windows.Forms.Button cmdClose;
        private System.Windows.Forms.PictureBox picStatus;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.ImageList validationImageList;
        private System.Windows.Forms.Panel panelResult;
        private System.Windows.Forms.TextBox txtOrganizationLicenses;
        private System.Windows.Forms.Label lblOrganizationLicenses;
        private System.Windows.Forms.LinkLabel linkSettings;

        #endregion

        }
    }
