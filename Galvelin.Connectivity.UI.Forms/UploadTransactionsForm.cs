/*
 * Builds a fixed-size dialog that is filled with an UploadTransactionsView. It wires that view,
 * the connector, the transactions and the logins into an UploadTransactionsPresenter. The form
 * owns the presenter and disposes it together with itself.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galvelin.Connect.Services.Repositories.Csv;
using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Connectors;
using Galvelin.Connectivity.Core.Services;
using Galvelin.Connectivity.UI.ViewServiceLayer.Model;
using Galvelin.Connectivity.UI.ViewServiceLayer.Presenters;

namespace Galvelin.Connectivity.UI.Forms
{
    /// <summary>
    /// Hosts <see cref="UploadTransactionsView"/> with its presenter. The logins must hold at least
    /// one entry: the first one's environment chooses the XML generator and the report format.
    /// </summary>
    public class UploadTransactionsForm : Form
    {
        private readonly UploadTransactionsPresenter _presenter;

        public UploadTransactionsForm(IPostOfficeConnector postOfficeConnector,
            IList<PostOfficeTransaction> transactions,
            IList<PostOfficeLogin> logins,
            UploadTransactionsSettings uploadTransactionsSettings,
            Icon icon)
        {
            Name = "UploadTransactionsForm";
            Text = "Upload Transactions";
            Icon = icon;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(1000, 420);

            // The view gets the settings as it is created, so its column visibility is in place
            // before the presenter fills any rows.
            var view = new UploadTransactionsView
            {
                Name = "uploadTransactionsView",
                Dock = DockStyle.Fill,
                UploadTransactionsSettings = uploadTransactionsSettings
            };
            Controls.Add(view);

            // First throws on an empty list, so the form cannot be built without a login, and the
            // presenter is never created in that case.
            var login = logins.First();
            _presenter = new UploadTransactionsPresenter(view,
                new ValidationReportCsvRepository(login.PostOfficeType),
                new XmlEnvironmentFactory().CreateXmlGeneratorFactory(login),
                postOfficeConnector,
                transactions,
                logins);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed only on the managed path, before the base class
                // disposes the child controls, the view among them.
                _presenter.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
