/*
 * Shows a connection string editor view in a dialog titled with the given database name, links a
 * presenter between that view and the supplied model, and disposes the presenter once the form
 * closes.
 */
using System.Windows.Forms;
using Galvelin.Common.Services.ConnectionStringWizard.Models;
using Galvelin.Common.UI.WinForms.ConnectionStringWizard.Presenters;

namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard
{
    internal sealed partial class ConnectionStringEditorForm : Form
    {
        private readonly ConnectionStringEditorPresenter _presenter;

        public ConnectionStringEditorForm(string databaseName, IConnectionStringWizardModel model)
        {
            InitializeComponent();

            Text = $"{databaseName} {ConnectionStringWizardResources.ConnectionStringEditor}";
            _presenter = new ConnectionStringEditorPresenter(connectionStringEditorView, model);
        }

        private void OnFormClosedHandler(object sender, FormClosedEventArgs e)
        {
            // Wired to FormClosed in the designer, so the presenter is released after the window
            // has closed.
            _presenter.Dispose();
        }
    }
}
