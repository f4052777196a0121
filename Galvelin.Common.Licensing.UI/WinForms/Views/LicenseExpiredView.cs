/*
 * A WinForms user control shown when a license has expired. It fills the product name into the
 * expiry text and turns two character ranges of the purchase label into links whose stored strings
 * are passed to the Purchase event. Both enter-license links close a hosting LicenseExpiredForm
 * with OK, while the Quit button carries DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using Galvelin.Common.Templates;
using Galvelin.Common.Licensing.UI.WinForms.Views.Contracts;
using Galvelin.Common.Services;
using Galvelin.Common.UI.WinForms.Extensions;

namespace Galvelin.Common.Licensing.UI.WinForms.Views
    {
    public class LicenseExpiredView : UserControl, ILicenseExpiredView
        {
        /// <summary>
        /// Link data attached to the purchase label's link ranges; the click handler passes it on
        /// as text.
        /// </summary>
        private static readonly string     HELP_EMAIL = "mailto:help@softwarehub.example";
        private static readonly string     WEB_SITE_URL = "www.softwarehub.example";

        private string       _productName;

        public LicenseExpiredView()
            {
            this.InitializeComponent();

            // Each Add takes a start index and a length in characters within linkLabPurchase.Text.
            // The designer sets LinkArea(0, 0), so only these ranges act as links, and any edit to
            // that text needs these numbers adjusted.
            this.linkLabPurchase.Links.Add(36, 24, LicenseExpiredView.HELP_EMAIL);
            this.linkLabPurchase.Links.Add(83, 23, LicenseExpiredView.WEB_SITE_URL);
            }
        #region View

        public event PurchaseHandler Purchase;

        public string ProductName
            {
            get { return this._productName; }
            set    
                {
                this._productName = value;
                // Formats the designer template; after the first set the placeholder is gone, so a
                // later set changes the field but not the label.
                this.labelExpire.Text = String.Format(this.labelExpire.Text, this._productName);
                }
            }

        private void OnLinkLabPurchaseLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
            {
            // Looks up the clicked link in the collection to mark it visited; its LinkData is the
            // string given in the constructor.
            LinkLabel.Link _source = this.linkLabPurchase.Links[this.linkLabPurchase.Links.IndexOf(e.Link)];
            _source.Visited = true;

            try
                {
                // Nothing happens without a subscriber; a failing handler is logged and reported
                // with a generic warning.
                this.Purchase?.Invoke(_source.LinkData.ToString());
                }
            catch (Exception ex)
                {
                LoggingService.Log.Error(ex.ToString());
                MessageBox.Show(Messages.ExceptionMessage, Messages.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

        private void OnLinkLabEnterLicenseLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
            {
            // The label link and the standalone link share one closing path.
            this.ProcessEnterLicenseLink();
            }

        private void OnLinkEnterLicenseLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
            {
            this.ProcessEnterLicenseLink();
            }

        private void ProcessEnterLicenseLink()
            {
            // The form closes with OK only when the host is a LicenseExpiredForm; under any other
            // host the click does nothing.
            var parent = this.GetHostForm() as LicenseExpiredForm;
            if (parent != null)
                {
                parent.DialogResult = DialogResult.OK;
                parent.Close();
                }
            }

        #endregion 

        #region Designer
        
        protected override void Dispose(bool disposing)
            {
            if (disposing && (this.components != null))
                {
                this.components.Dispose();

                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// Designer layout: cmdQuit's DialogResult of Cancel closes a modally shown host form
        /// without a click handler.
        /// </summary>
        private void InitializeComponent()
            {
            this.linkLabEnterLicense = new System.Windows.Forms.LinkLabel();
            this.linkLabPurchase = new System.Windows.Forms.LinkLabel();
            this.cmdQuit = new System.Windows.Forms.Button();
            this.labelExpire = new System.Windows.Forms.Label();
            this.linkEnterLicense = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // linkLabEnterLicense
            // 
            this.linkLabEnterLicense.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabEnterLicense.LinkArea = new System.Windows.Forms.LinkArea(6, 17);
            this.linkLabEnterLicense.Location = new System.Drawing.Point(13, 102);
            this.linkLabEnterLicense.Margin = new System.Windows.Forms.Padding(0);
            this.linkLabEnterLicense.Name = "linkLabEnterLicense";
            this.linkLabEnterLicense.Size = new System.Drawing.Size(477, 22);
            this.linkLabEnterLicense.TabIndex = 74;
            this.linkLabEnterLicense.TabStop = true;
            this.linkLabEnterLicense.Text = "Click Enter license key to enter License Key if you have it.";
            this.linkLabEnterLicense.UseCompatibleTextRendering = true;
            this.linkLabEnterLicense.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkLabEnterLicenseLinkClickedHandler);
            // 
            // linkLabPurchase
            // 
            this.linkLabPurchase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabPurchase.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.linkLabPurchase.Location = new System.Drawing.Point(13, 60);
            this.linkLabPurchase.Margin = new System.Windows.Forms.Padding(0);
            this.linkLabPurchase.Name = "linkLabPurchase";
            this.linkLabPurchase.Size = new System.Drawing.Size(477, 34);
            this.linkLabPurchase.TabIndex = 73;
            this.linkLabPurchase.Text = "For purchase enquiry please contact help@softwarehub.example or visit our web sit" +
    "e www.softwarehub.example.";
            this.linkLabPurchase.UseCompatibleTextRendering = true;
            this.linkLabPurchase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkLabPurchaseLinkClickedHandler);
            // 
            // cmdQuit
            // 
            this.cmdQuit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdQuit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdQuit.Location = new System.Drawing.Point(523, 12);
            this.cmdQuit.Margin = new System.Windows.Forms.Padding(4);
            this.cmdQuit.Name = "cmdQuit";
            this.cmdQuit.Size = new System.Drawing.Size(104, 33);
            this.cmdQuit.TabIndex = 71;
            this.cmdQuit.Text = "&Quit";
            this.cmdQuit.UseVisualStyleBackColor = true;
            // 
            // labelExpire
            // 
            this.labelExpire.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelExpire.Location = new System.Drawing.Point(13, 18);
            this.labelExpire.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelExpire.Name = "labelExpire";
            this.labelExpire.Size = new System.Drawing.Size(477, 32);
            this.labelExpire.TabIndex = 72;
            this.labelExpire.Text = "Your license of {0} has expired. Please use another license key to activate the p" +
    "rogram.";
            // 
            // linkEnterLicense
            // 
            this.linkEnterLicense.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkEnterLicense.AutoSize = true;
            this.linkEnterLicense.Location = new System.Drawing.Point(533, 66);
            this.linkEnterLicense.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkEnterLicense.Name = "linkEnterLicense";
            this.linkEnterLicense.Size = new System.Drawing.Size(88, 13);
            this.linkEnterLicense.TabIndex = 70;
            this.linkEnterLicense.TabStop = true;
            this.linkEnterLicense.Text = "Enter license key";
            this.linkEnterLicense.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkEnterLicenseLinkClickedHandler);
            // 
            // LicenseExpiredView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLabEnterLicense);
            this.Controls.Add(this.linkLabPurchase);
            this.Controls.Add(this.cmdQuit);
            this.Controls.Add(this.labelExpire);
            this.Controls.Add(this.linkEnterLicense);
            this.Name = "LicenseExpiredView";
            this.Size = new System.Drawing.Size(638, 136);
            this.ResumeLayout(false);
            this.PerformLayout();
            }
        #endregion

        #region Built Design
        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel linkLabEnterLicense;
        private System.Windows.Forms.LinkLabel linkLabPurchase;
        private System.Windows.Forms.Button cmdQuit;
        private System.Windows.Forms.Label labelExpire;
        private System.Windows.Forms.LinkLabel linkEnterLicense;

        #endregion
        }
    }
