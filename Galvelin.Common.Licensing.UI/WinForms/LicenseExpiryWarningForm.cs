/*
 * Dialog that fills its client area with a LicenseExpiryWarningView and gives it, with the product
 * name and days left, to a LicenseExpiryWarningPresenter. The presenter is disposed on close, and
 * EnterLicense tells the caller which way the dialog closed.
 */
using System.Windows.Forms;
using Galvelin.Common.Licensing.UI.Presenters;
using Galvelin.Common.Licensing.UI.WinForms.Views;

namespace Galvelin.Common.Licensing.UI.WinForms
{
    /// <summary>
    /// Hosts LicenseExpiryWarningView: Start and the enter-key links close it with OK (the links
    /// also set EnterLicense), Quit with Cancel.
    /// </summary>
    public class LicenseExpiryWarningForm : Form
    {
        private readonly LicenseExpiryWarningPresenter _presenter;
        private LicenseExpiryWarningView licenseExpiryWarningView;

        public LicenseExpiryWarningForm(string productName, int daysLeft)
        {
            // This creates licenseExpiryWarningView, so it must come before the presenter is
            // built.
            InitializeComponent();
            Text = productName;
            _presenter = new LicenseExpiryWarningPresenter(licenseExpiryWarningView, productName, daysLeft);
        }

        public bool EnterLicense { get; set; }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The presenter is disposed before base raises FormClosed, so FormClosed handlers run
            // after it is gone.
            _presenter.Dispose();
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            this.licenseExpiryWarningView = new LicenseExpiryWarningView();
            this.SuspendLayout();
            //
            // licenseExpiryWarningView
            //
            this.licenseExpiryWarningView.Dock = DockStyle.Fill;
            this.licenseExpiryWarningView.Name = "licenseExpiryWarningView";
            //
            // LicenseExpiryWarningForm
            //
            this.ClientSize = this.licenseExpiryWarningView.Size;
            this.Controls.Add(this.licenseExpiryWarningView);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseExpiryWarningForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
