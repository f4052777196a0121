/*
 * Shows a license-expiry warning inside a host dialog. The caller fills in the product name and
 * remaining days once. Each purchase link raises Purchase with the clicked address. Either
 * enter-license link closes a LicenseExpiryWarningForm host with OK and EnterLicense set, while
 * Start and Quit return OK and Cancel through their DialogResult values.
 */
namespace Galvelin.Common.Licensing.UI.WinForms.Views
{
    using Galvelin.Common.Licensing.UI.WinForms.Views.Contracts;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Galvelin.Common.Services;
    using Galvelin.Common.UI.WinForms.Extensions;

    using Humanizer;

    public class LicenseExpiryWarningView : UserControl, ILicenseExpiryWarningView
    {
        private static readonly string HELP_EMAIL = "mailto:help@supportdesk.example";
        private static readonly string WEB_SITE_URL = "www.supportdesk.example";

        private readonly IContainer components = null;

        public event PurchaseHandler Purchase;

        public LicenseExpiryWarningView()
        {
            this.InitializeComponent();
            // The offsets and lengths match where the email and web addresses sit in the label
            // text, so editing that text means updating these numbers. Each link's data is the
            // string later passed to Purchase.
            this.linkLabPurchase.Links.Add(36, 24, HELP_EMAIL);
            this.linkLabPurchase.Links.Add(83, 23, WEB_SITE_URL);
        }

        public void SetNameAndRemainingDays(string productName, int daysLeft)
        {
            // The label's current text is the format template, so {0} and {1} are filled only on
            // the first call. For example, daysLeft 3 gives "3 days" and 1 gives "1 day".
            this.labelExpire.Text = string.Format(this.labelExpire.Text, productName, "day".ToQuantity(daysLeft));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnLinkLabPurchaseLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var link = this.linkLabPurchase.Links[this.linkLabPurchase.Links.IndexOf(e.Link)];
            link.Visited = true;
            try
            {
                // Errors thrown by subscribers are logged and shown to the user rather than
                // escaping the click handler.
                Purchase?.Invoke(link.LinkData.ToString());
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageBox.Show(Messages.ExceptionMessage, Messages.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void OnLinkLabEnterLicenseLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ProcessEnterLicenseLink();
        }

        private void OnLinkEnterLicenseLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ProcessEnterLicenseLink();
        }

        private void ProcessEnterLicenseLink()
        {
            // Does nothing unless the host is a LicenseExpiryWarningForm. EnterLicense is set
            // before closing so that this OK result can be told apart from the Start button's OK.
            if (this.GetHostForm() is LicenseExpiryWarningForm form)
            {
                form.EnterLicense = true;
                form.DialogResult = DialogResult.OK;
                form.Close();
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.linkLabEnterLicense = new System.Windows.Forms.LinkLabel();
            this.linkLabPurchase = new System.Windows.Forms.LinkLabel();
            this.cmdQuit = new System.Windows.Forms.Button();
            this.labelExpire = new System.Windows.Forms.Label();
            this.linkEnterLicense = new System.Windows.Forms.LinkLabel();
            this.cmdStart = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // linkLabEnterLicense
            //
            this.linkLabEnterLicense.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabEnterLicense.LinkArea = new System.Windows.Forms.LinkArea(6, 17);
            this.linkLabEnterLicense.Location = new System.Drawing.Point(14, 103);
            this.linkLabEnterLicense.Margin = new System.Windows.Forms.Padding(0);
            this.linkLabEnterLicense.Name = "linkLabEnterLicense";
            this.linkLabEnterLicense.Size = new System.Drawing.Size(477, 22);
            this.linkLabEnterLicense.TabIndex = 69;
            this.linkLabEnterLicense.TabStop = true;
            this.linkLabEnterLicense.Text = "Click Enter license key to enter the software key if you have it.";
            this.linkLabEnterLicense.UseCompatibleTextRendering = true;
            this.linkLabEnterLicense.LinkClicked += this.OnLinkLabEnterLicenseLinkClickedHandler;
            //
            // linkLabPurchase
            //
            this.linkLabPurchase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabPurchase.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.linkLabPurchase.Location = new System.Drawing.Point(14, 60);
            this.linkLabPurchase.Margin = new System.Windows.Forms.Padding(0);
            this.linkLabPurchase.Name = "linkLabPurchase";
            this.linkLabPurchase.Size = new System.Drawing.Size(477, 34);
            this.linkLabPurchase.TabIndex = 67;
            this.linkLabPurchase.Text = "For purchase enquiry please contact help@supportdesk.example or visit our web site www.supportdesk.example.";
            this.linkLabPurchase.UseCompatibleTextRendering = true;
            this.linkLabPurchase.LinkClicked += this.OnLinkLabPurchaseLinkClickedHandler;
            //
            // cmdQuit
            //
            this.cmdQuit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdQuit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdQuit.Location = new System.Drawing.Point(530, 66);
            this.cmdQuit.Margin = new System.Windows.Forms.Padding(4);
            this.cmdQuit.Name = "cmdQuit";
            this.cmdQuit.Size = new System.Drawing.Size(104, 33);
            this.cmdQuit.TabIndex = 64;
            this.cmdQuit.Text = "&Quit";
            this.cmdQuit.UseVisualStyleBackColor = true;
            //
            // labelExpire
            //
            this.labelExpire.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelExpire.Location = new System.Drawing.Point(14, 16);
            this.labelExpire.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelExpire.Name = "labelExpire";
            this.labelExpire.Size = new System.Drawing.Size(477, 32);
            this.labelExpire.TabIndex = 66;
            this.labelExpire.Text = "Your license of {0} will expire in {1}. Please use another license key to activat" +
    "e the program.";
            //
            // linkEnterLicense
            //
            this.linkEnterLicense.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkEnterLicense.AutoSize = true;
            this.linkEnterLicense.Location = new System.Drawing.Point(540, 119);
            this.linkEnterLicense.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkEnterLicense.Name = "linkEnterLicense";
            this.linkEnterLicense.Size = new System.Drawing.Size(88, 13);
            this.linkEnterLicense.TabIndex = 65;
            this.linkEnterLicense.TabStop = true;
            this.linkEnterLicense.Text = "Enter license key";
            this.linkEnterLicense.LinkClicked += this.OnLinkEnterLicenseLinkClickedHandler;
            //
            // cmdStart
            //
            this.cmdStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdStart.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdStart.Location = new System.Drawing.Point(530, 14);
            this.cmdStart.Margin = new System.Windows.Forms.Padding(4);
            this.cmdStart.Name = "cmdStart";
            this.cmdStart.Size = new System.Drawing.Size(104, 33);
            this.cmdStart.TabIndex = 63;
            this.cmdStart.Text = "&Start";
            this.cmdStart.UseVisualStyleBackColor = true;
            //
            // LicenseExpiryWarningView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLabEnterLicense);
            this.Controls.Add(this.linkLabPurchase);
            this.Controls.Add(this.cmdQuit);
            this.Controls.Add(this.labelExpire);
            this.Controls.Add(this.linkEnterLicense);
            this.Controls.Add(this.cmdStart);
            this.Name = "LicenseExpiryWarningView";
            this.Size = new System.Drawing.Size(648, 153);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.LinkLabel linkLabEnterLicense;
        private System.Windows.Forms.LinkLabel linkLabPurchase;
        private System.Windows.Forms.Button cmdQuit;
        private System.Windows.Forms.Label labelExpire;
        private System.Windows.Forms.LinkLabel linkEnterLicense;
        private System.Windows.Forms.Button cmdStart;
    }
}
