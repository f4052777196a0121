/*
 * Dialog that fills its client area with a LicenseExpiredView and gives it, with the product name,
 * to a LicenseExpiredPresenter. The presenter lives as long as the form and is disposed when the
 * form closes.
 */
using System.Windows.Forms;
using Galvelin.Common.Licensing.UI.Presenters;
using Galvelin.Common.Licensing.UI.WinForms.Views;

namespace Galvelin.Common.Licensing.UI.WinForms
{
    /// <summary>
    /// Hosts LicenseExpiredView: the enter-key links close it with OK, Quit with Cancel.
    /// </summary>
    public class LicenseExpiredForm : Form
    {
        private readonly LicenseExpiredPresenter _presenter;
        private LicenseExpiredView licenseExpiredView;

        public LicenseExpiredForm(string productName)
        {
            // This must run first, because it creates licenseExpiredView; otherwise the presenter
            // would receive null.
            InitializeComponent();
            Text = productName;
            _presenter = new LicenseExpiredPresenter(licenseExpiredView, productName);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _presenter.Dispose();
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            this.licenseExpiredView = new LicenseExpiredView();
            this.SuspendLayout();
            //
            // licenseExpiredView
            //
            this.licenseExpiredView.Dock = DockStyle.Fill;
            this.licenseExpiredView.Name = "licenseExpiredView";
            //
            // LicenseExpiredForm
            //
            this.ClientSize = this.licenseExpiredView.Size;
            this.Controls.Add(this.licenseExpiredView);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseExpiredForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
