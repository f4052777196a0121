/*
 * Shows a connection string wizard as a modal dialog that reads and writes a database type and
 * connection string through ref parameters. The constructor builds one model, starting with the
 * default database type and a null connection string, and binds a presenter between the wizard
 * view and that model. Closing the form disposes and clears the presenter, and ShowDialog(ref,
 * ref) creates a new one when it finds none. This lets a later call on the same instance get a
 * working presenter again.
 */
using System.Windows.Forms;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services.ConnectionStringWizard.ConnectionStringBuilders;
using Galvelin.Common.Services.ConnectionStringWizard.Db;
using Galvelin.Common.Services.ConnectionStringWizard.Models;
using Galvelin.Common.UI.WinForms.ConnectionStringWizard.Presenters;

namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard
{
    public partial class ConnectionStringWizardForm : Form
    {
        private ConnectionStringWizardPresenter _presenter;

        internal ConnectionStringWizardModel Model { get; }

        public ConnectionStringWizardForm()
        {
            InitializeComponent();

            Model = new ConnectionStringWizardModel(new DatabaseFactory(), new ConnectionStringBuilderFactory(), default(DatabaseType), null);
            _presenter = new ConnectionStringWizardPresenter(connectionStringWizardView, Model);
        }

        private void OnFormClosingHandler(object sender, FormClosingEventArgs e)
        {
            _presenter.Dispose();
            _presenter = null;
        }

        public DialogResult ShowDialog(ref DatabaseType databaseType, ref string connectionString)
        {
            if (_presenter == null)
                _presenter = new ConnectionStringWizardPresenter(connectionStringWizardView, Model);

            Model.DatabaseType = databaseType;
            Model.ConnectionString = connectionString;

            // Any result other than OK leaves both ref arguments exactly as the caller passed
            // them.
            if (ShowDialog() != DialogResult.OK)
                return DialogResult.Cancel;

            databaseType = Model.DatabaseType;
            connectionString = Model.ConnectionString;
            return DialogResult.OK;
        }
    }
}
