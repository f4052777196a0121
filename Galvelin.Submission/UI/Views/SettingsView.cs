/*
 * Settings editor hosted in a parent form. The constructor builds the controls, hides the parts
 * that do not apply to the KSA version, then fills the controls from Settings.Default and from the
 * proxy settings returned by ProxySettingsHelper. OK or Enter runs SaveSettings, which checks the
 * VAT number, the record count and the proxy address in that order, and stops at the first failure
 * with an error dialog. On success it writes the application settings and updates the connectivity
 * proxy settings object, hands that object to ProxySettingsHelper, saves Settings.Default and
 * closes the parent form. Cancel and Escape close without saving.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galvelin.Common.Templates;
using Galvelin.Common.UI.WinForms.Helpers;
using Galvelin.Connectivity.Settings;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Resources;
using Galvelin.Submission.UI.Controls;
using Galvelin.Submission.UI.PostOfficeLogins;

namespace Galvelin.Submission.UI.Views
{
    /// <summary>
    /// Edits general, person-register and proxy settings and saves them on OK or Enter.
    /// </summary>
    public class SettingsView : UserControl
    {
        private IContainer components;
        private Button buttonOk;
        private Button buttonCancel;
        private TabControl tabSettings;
        private TabPage tabPersonRegister;
        private CheckBox cbPersonRegisterDetails;
        private LinkLabel linkPostOffice;
        private TextBox textBoxPr2;
        private TextBox textBoxPr1;
        private TextBox textBoxPr0;
        private TabPage tabProxy;
        private ProxySettingsControl proxyControl;
        /// <summary>
        /// Holds the two read-only notes and the post-office link, and is enabled only while the
        /// automatic-update box is checked.
        /// </summary>
        private Panel panelPersonRegister;
        /// <summary>
        /// Depends on cbPersonRegisterDetails: it is disabled and cleared whenever that box is
        /// unchecked.
        /// </summary>
        private CheckBox cbResident;
        private TabPage tabGeneral;
        private Label labelVatTrn;
        private TextBox textBoxVatTrn;
        private TextBox textBoxMaxRecordCount;
        private Label labelMaxRecordCount;

        /// <summary>
        /// InitializeComponent must run first, because ConfigureForm and LoadSettings both use the
        /// controls it creates.
        /// </summary>
        public SettingsView()
        {
            InitializeComponent();
            ConfigureForm();

            LoadSettings();
        }

        private void linkPostOffice_Handler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://docs.example/wiki/spaces/HELP/pages/331481313");
        }

        private void cbPersonRegisterDetailsHandler(object sender, EventArgs e)
        {
            // Runs on every change of the master box, including the change LoadSettings causes
            // when the stored value is true.
            bool isChecked = cbPersonRegisterDetails.Checked;
            cbResident.Enabled = isChecked;
            panelPersonRegister.Enabled = isChecked;

            // Clearing the dependent flag keeps a disabled box from being saved as checked.
            if (!isChecked)
                cbResident.Checked = false;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // On failure SaveSettings has already shown its error, so the view stays open with the
            // user's input unchanged.
            if (!SaveSettings())
            {
                return;
            }

            // ParentForm is null when the view is not hosted in a form, and then nothing is
            // closed.
            ParentForm?.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            ParentForm?.Close();
        }

        private void ConfigureForm()
        {
            if (Settings.Default.IsKsaVersion)
            {
                // The hidden VAT box still holds the loaded value, and SaveSettings still
                // validates and writes it.
                labelVatTrn.Visible = false;
                textBoxVatTrn.Visible = false;

                // Detaching the tab removes the whole person-register page from the tab strip for
                // the KSA version. LoadSettings still fills its controls, and SaveSettings still
                // writes their values.
                tabPersonRegister.Parent = null;
            }
        }

        private void LoadSettings()
        {
            textBoxVatTrn.Text = Settings.Default.VatTrn;
            textBoxMaxRecordCount.Text = Settings.Default.MaxTransactionRecordsCount.ToString();
            cbPersonRegisterDetails.Checked = Settings.Default.UpdatePersonRegisterDetails;
            // Needed when the stored value is false: Checked does not change, so CheckedChanged
            // never fires and the handler never sets the panel.
            panelPersonRegister.Enabled = cbPersonRegisterDetails.Checked;
            // Loaded after the master box so that its handler, which clears this flag on uncheck,
            // cannot overwrite the stored value.
            cbResident.Checked = Settings.Default.FlagIsResidentIsMandatory;

            // Proxy values are read through the helper here, while SaveSettings writes into the
            // connectivity repository's object before passing it to the helper.
            IProxySettings proxySettings = ProxySettingsHelper.GetSettings();
            proxyControl.UseProxy = proxySettings.IsManualProxySettings;
            proxyControl.Address = proxySettings.ManualSettings.Address;
            proxyControl.Port = proxySettings.ManualSettings.Port;
            proxyControl.UserName = proxySettings.ManualSettings.UserName;
            proxyControl.Password = proxySettings.ManualSettings.Password;
        }

        private bool SaveSettings()
        {
            // An empty VAT number is accepted. Any other text must be all digits, and Char.IsDigit
            // also accepts Unicode decimal digits from other scripts.
            if (!textBoxVatTrn.Text.IsNullOrEmpty() && !textBoxVatTrn.Text.All(Char.IsDigit))
            {
                MessageDialog.ShowErrorMessage(ErrorMessages.VatTrnIsNotNumeric, "Error");
                return false;
            }

            int result;

            // TryParse uses the current culture and allows surrounding spaces and a leading sign,
            // so " 42 " and "-5" pass, while "12a" or "2147483648" (beyond int range) fail; zero
            // and negative counts are not rejected.
            if (!int.TryParse(textBoxMaxRecordCount.Text, out result))
            {
                MessageDialog.ShowErrorMessage(ErrorMessages.MaxRecordCountPerTransaction, "Error");
                return false;
            }

            // Only the address is required; the port, user name and password may be left unset.
            if (proxyControl.UseProxy && string.IsNullOrEmpty(proxyControl.Address))
            {
                MessageDialog.ShowErrorMessage("Please specify the proxy address.", "Error");
                return false;
            }

            Settings.Default.VatTrn = textBoxVatTrn.Text;
            // TryParse above has already accepted this text, so Parse cannot throw here and yields
            // the same value as result.
            Settings.Default.MaxTransactionRecordsCount = int.Parse(textBoxMaxRecordCount.Text);
            Settings.Default.UpdatePersonRegisterDetails = cbPersonRegisterDetails.Checked;
            Settings.Default.FlagIsResidentIsMandatory = cbResident.Checked;

            // The manual address, port and credentials are stored even when the proxy is off, so
            // they are still there when it is switched back on.
            IProxySettings proxySettings = GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.ProxySettings;
            proxySettings.ManualSettings.Address = proxyControl.Address;
            proxySettings.ManualSettings.Port = proxyControl.Port;
            proxySettings.ManualSettings.UserName = proxyControl.UserName;
            proxySettings.ManualSettings.Password = proxyControl.Password;

            // Switches the mode only; the manual values set above stay on the object either way.
            if (proxyControl.UseProxy)
            {
                proxySettings.SetUsingManualProxyConfig();
            }
            else
            {
                proxySettings.SetNoProxy();
            }

            // The proxy settings go through the helper, separately from the application settings
            // that Settings.Default.Save writes next.
            ProxySettingsHelper.SetSettings(proxySettings);

            Settings.Default.Save();

            return true;
        }

        /// <summary>
        /// Enter on the Cancel button closes without saving; otherwise Enter saves and closes only
        /// when validation passes. Enter is marked handled; Escape closes without saving and is
        /// still passed to the base handler.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Return:
                    if (buttonCancel.Focused)
                        ParentForm?.Close();
                    else if (SaveSettings())
                        ParentForm?.Close();
                    // Enter is reported as handled even when validation fails, so the base class
                    // does no further dialog-key processing for it.
                    return true;

                case Keys.Escape:
                    ParentForm?.Close();
                    break;
            }

            return base.ProcessDialogKey(keyData);
        }

        protected override void Dispose(bool disposing)
        {
            // Only components is disposed here when it is set; the child controls are released by
            // base.Dispose through the Controls collection.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and positions every control and wires the four event handlers: OK, Cancel, the
        /// post-office link and the master check box. Layout is suspended while properties are set
        /// and resumed at the end, so the many size and position changes cause one layout pass
        /// instead of one per change.
        /// </summary>
        private void InitializeComponent()
        {
            buttonOk = new Button();
            buttonCancel = new Button();
            tabSettings = new TabControl();
            tabGeneral = new TabPage();
            textBoxMaxRecordCount = new TextBox();
            labelMaxRecordCount = new Label();
            labelVatTrn = new Label();
            textBoxVatTrn = new TextBox();
            tabPersonRegister = new TabPage();
            cbResident = new CheckBox();
            panelPersonRegister = new Panel();
            textBoxPr1 = new TextBox();
            linkPostOffice = new LinkLabel();
            textBoxPr2 = new TextBox();
            textBoxPr0 = new TextBox();
            cbPersonRegisterDetails = new CheckBox();
            tabProxy = new TabPage();
            proxyControl = new ProxySettingsControl();
            tabSettings.SuspendLayout();
            tabGeneral.SuspendLayout();
            tabPersonRegister.SuspendLayout();
            panelPersonRegister.SuspendLayout();
            tabProxy.SuspendLayout();
            SuspendLayout();

            // buttonOk
            buttonOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonOk.Location = new Point(544, 16);
            buttonOk.Margin = new Padding(3, 16, 24, 3);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 0;
            buttonOk.Text = "&OK";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += buttonOk_Click;

            // buttonCancel
            buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonCancel.Location = new Point(544, 50);
            buttonCancel.Margin = new Padding(3, 8, 3, 3);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "&Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;

            // tabSettings
            tabSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabSettings.Controls.Add(tabGeneral);
            tabSettings.Controls.Add(tabPersonRegister);
            tabSettings.Controls.Add(tabProxy);
            tabSettings.Location = new Point(24, 16);
            tabSettings.Margin = new Padding(24, 16, 16, 24);
            tabSettings.Name = "tabSettings";
            tabSettings.SelectedIndex = 0;
            tabSettings.Size = new Size(501, 389);
            tabSettings.TabIndex = 2;

            // tabGeneral
            tabGeneral.Controls.Add(textBoxMaxRecordCount);
            tabGeneral.Controls.Add(labelMaxRecordCount);
            tabGeneral.Controls.Add(labelVatTrn);
            tabGeneral.Controls.Add(textBoxVatTrn);
            tabGeneral.Location = new Point(4, 22);
            tabGeneral.Name = "tabGeneral";
            tabGeneral.Size = new Size(493, 363);
            tabGeneral.TabIndex = 3;
            tabGeneral.Text = "General";
            tabGeneral.UseVisualStyleBackColor = true;

            // textBoxMaxRecordCount
            textBoxMaxRecordCount.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxMaxRecordCount.Location = new Point(188, 24);
            textBoxMaxRecordCount.Margin = new Padding(3, 24, 16, 3);
            textBoxMaxRecordCount.Name = "textBoxMaxRecordCount";
            textBoxMaxRecordCount.Size = new Size(289, 20);
            textBoxMaxRecordCount.TabIndex = 3;

            // labelMaxRecordCount
            labelMaxRecordCount.AutoSize = true;
            labelMaxRecordCount.Location = new Point(16, 27);
            labelMaxRecordCount.Name = "labelMaxRecordCount";
            labelMaxRecordCount.Size = new Size(166, 13);
            labelMaxRecordCount.TabIndex = 2;
            labelMaxRecordCount.Text = "Max record count per transaction:";

            // labelVatTrn
            labelVatTrn.AutoSize = true;
            labelVatTrn.Location = new Point(16, 58);
            labelVatTrn.Margin = new Padding(16, 0, 3, 0);
            labelVatTrn.Name = "labelVatTrn";
            labelVatTrn.Size = new Size(142, 13);
            labelVatTrn.TabIndex = 1;
            labelVatTrn.Text = "Your organization VAT TRN:";

            // textBoxVatTrn
            textBoxVatTrn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxVatTrn.Location = new Point(188, 55);
            textBoxVatTrn.Margin = new Padding(3, 8, 3, 3);
            textBoxVatTrn.Name = "textBoxVatTrn";
            textBoxVatTrn.Size = new Size(289, 20);
            textBoxVatTrn.TabIndex = 0;

            // tabPersonRegister
            tabPersonRegister.Controls.Add(cbResident);
            tabPersonRegister.Controls.Add(panelPersonRegister);
            tabPersonRegister.Controls.Add(textBoxPr0);
            tabPersonRegister.Controls.Add(cbPersonRegisterDetails);
            tabPersonRegister.Location = new Point(4, 22);
            tabPersonRegister.Name = "tabPersonRegister";
            tabPersonRegister.Padding = new Padding(3);
            tabPersonRegister.Size = new Size(493, 363);
            tabPersonRegister.TabIndex = 1;
            tabPersonRegister.Text = "Person.Register";
            tabPersonRegister.UseVisualStyleBackColor = true;

            // cbResident
            cbResident.AutoSize = true;
            cbResident.Location = new Point(46, 86);
            cbResident.Name = "cbResident";
            cbResident.Size = new Size(168, 17);
            cbResident.TabIndex = 7;
            cbResident.Text = "Flag 'Is Resident' is mandatory";
            cbResident.UseVisualStyleBackColor = true;

            // panelPersonRegister
            panelPersonRegister.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelPersonRegister.Controls.Add(textBoxPr1);
            panelPersonRegister.Controls.Add(linkPostOffice);
            panelPersonRegister.Controls.Add(textBoxPr2);
            panelPersonRegister.Location = new Point(3, 106);
            panelPersonRegister.Margin = new Padding(0);
            panelPersonRegister.Name = "panelPersonRegister";
            panelPersonRegister.Size = new Size(487, 172);
            panelPersonRegister.TabIndex = 6;

            // textBoxPr1
            textBoxPr1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxPr1.BackColor = Color.White;
            textBoxPr1.BorderStyle = BorderStyle.None;
            textBoxPr1.Location = new Point(24, 8);
            textBoxPr1.Margin = new Padding(24, 8, 24, 3);
            textBoxPr1.Multiline = true;
            textBoxPr1.Name = "textBoxPr1";
            textBoxPr1.ReadOnly = true;
            textBoxPr1.Size = new Size(439, 32);
            textBoxPr1.TabIndex = 3;
            textBoxPr1.Text = "– Your Person.Register transactions will be automatically updated with data from DoH Personal Profice Service during upload to Shafafiya.";

            // linkPostOffice
            linkPostOffice.AutoSize = true;
            linkPostOffice.Location = new Point(195, 64);
            linkPostOffice.Margin = new Padding(24, 2, 3, 0);
            linkPostOffice.Name = "linkPostOffice";
            linkPostOffice.Size = new Size(148, 13);
            linkPostOffice.TabIndex = 5;
            linkPostOffice.TabStop = true;
            linkPostOffice.Text = "Configure Login to Post Office";
            linkPostOffice.LinkClicked += linkPostOffice_Handler;

            // textBoxPr2
            textBoxPr2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxPr2.BackColor = Color.White;
            textBoxPr2.BorderStyle = BorderStyle.None;
            textBoxPr2.Location = new Point(24, 51);
            textBoxPr2.Margin = new Padding(24, 8, 24, 3);
            textBoxPr2.Multiline = true;
            textBoxPr2.Name = "textBoxPr2";
            textBoxPr2.ReadOnly = true;
            textBoxPr2.Size = new Size(439, 32);
            textBoxPr2.TabIndex = 4;
            textBoxPr2.Text = "– Make sure you entered valid credentials for DoH Personal Profie Service in your Post Office login. Learn how to do it on this link:";

            // textBoxPr0
            textBoxPr0.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxPr0.BackColor = Color.White;
            textBoxPr0.BorderStyle = BorderStyle.None;
            textBoxPr0.Location = new Point(27, 19);
            textBoxPr0.Margin = new Padding(24, 16, 24, 3);
            textBoxPr0.Multiline = true;
            textBoxPr0.Name = "textBoxPr0";
            textBoxPr0.ReadOnly = true;
            textBoxPr0.Size = new Size(439, 32);
            textBoxPr0.TabIndex = 2;
            textBoxPr0.Text = "Settings on this page will help you updating your Person.Register transactions with data from DoH Personal Profile Service.";

            // cbPersonRegisterDetails
            cbPersonRegisterDetails.AutoSize = true;
            cbPersonRegisterDetails.Location = new Point(27, 62);
            cbPersonRegisterDetails.Margin = new Padding(24, 8, 3, 3);
            cbPersonRegisterDetails.Name = "cbPersonRegisterDetails";
            cbPersonRegisterDetails.Size = new Size(262, 17);
            cbPersonRegisterDetails.TabIndex = 1;
            cbPersonRegisterDetails.Text = "Automatically update Person.Register transactions";
            cbPersonRegisterDetails.UseVisualStyleBackColor = true;
            cbPersonRegisterDetails.CheckedChanged += cbPersonRegisterDetailsHandler;

            // tabProxy
            tabProxy.Controls.Add(proxyControl);
            tabProxy.Location = new Point(4, 22);
            tabProxy.Name = "tabProxy";
            tabProxy.Size = new Size(493, 363);
            tabProxy.TabIndex = 2;
            tabProxy.Text = "Proxy";
            tabProxy.UseVisualStyleBackColor = true;

            // proxyControl
            proxyControl.Address = "";
            proxyControl.Dock = DockStyle.Fill;
            proxyControl.Location = new Point(0, 0);
            proxyControl.Name = "proxyControl";
            proxyControl.Password = "";
            proxyControl.Port = null;
            proxyControl.Size = new Size(493, 363);
            proxyControl.TabIndex = 0;
            proxyControl.UseProxy = false;
            proxyControl.UserName = "";

            // SettingsView
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabSettings);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            Name = "SettingsView";
            Size = new Size(643, 429);
            tabSettings.ResumeLayout(false);
            tabGeneral.ResumeLayout(false);
            tabGeneral.PerformLayout();
            tabPersonRegister.ResumeLayout(false);
            tabPersonRegister.PerformLayout();
            panelPersonRegister.ResumeLayout(false);
            panelPersonRegister.PerformLayout();
            tabProxy.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
