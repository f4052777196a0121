/*
 * Builds a fixed dialog around a docked LicenseEnterView, configures the view, then hands it and
 * the licence manager to a LicenseEnterPresenter, which the form disposes once closed.
 */
using System;
using System.Windows.Forms;
using Galvelin.Common.Licensing.Services.Contracts;
using Galvelin.Common.Licensing.UI.Presenters;
using Galvelin.Common.Licensing.UI.WinForms.Views;

namespace Galvelin.Common.Licensing.UI.WinForms
{
    /// <summary>
    /// Hosts LicenseEnterView; the view closes the form with OK for a valid licence, otherwise with
    /// Cancel.
    /// </summary>
    public class LicenseEnterForm : Form
    {
        private readonly LicenseEnterPresenter _presenter;
        private LicenseEnterView licenseEnterView;

        public LicenseEnterForm(ILicenseManager licenseManager, string productName, bool isUpdateMode, Action settingsAction)
        {
            // InitializeComponent creates licenseEnterView, so it has to run before the view is
            // configured below.
            InitializeComponent();
            Text = productName;
            licenseEnterView.SetSettingsAction(settingsAction);
            // Before the presenter sets IsValid, so the close button caption follows update mode.
            if (isUpdateMode)
            {
                licenseEnterView.SetUpdateMode();
            }
            _presenter = new LicenseEnterPresenter(licenseEnterView, licenseManager, productName);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The presenter lives as long as the form and is released as soon as the form closes.
            _presenter.Dispose();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// The client size is copied from the view's size, so the fixed dialog opens exactly
        /// fitting the view.
        /// </summary>
        private void InitializeComponent()
        {
            this.licenseEnterView = new LicenseEnterView();
            this.SuspendLayout();
            //
            // licenseEnterView
            //
            this.licenseEnterView.Dock = DockStyle.Fill;
            this.licenseEnterView.Name = "licenseEnterView";
            //
            // LicenseEnterForm
            //
            this.ClientSize = this.licenseEnterView.Size;
            this.Controls.Add(this.licenseEnterView);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseEnterForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
