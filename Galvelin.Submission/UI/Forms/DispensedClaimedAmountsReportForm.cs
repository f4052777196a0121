/*
 * Builds the dispensed-vs-claimed amounts report window. The window docks its view, takes the
 * view's size and wires a presenter to two repositories: one over the configured database and one
 * over spreadsheets. The static CreateDbInfrastructure picks the database engine from the provider
 * name of one named connection string and initializes it with that string. FindClaimSubmissionForm
 * reuses it. The presenter lives as long as the form and is disposed with it.
 */
using System.Configuration;
using System.Windows.Forms;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services;
using Galvelin.Common.Services.SpreadsheetService;
using Galvelin.Common.SqlServer;
using Galvelin.Submission.Presenters;
using Galvelin.Submission.PRIROTIA.Services.Repositories;
using Galvelin.Submission.Resources;
using Galvelin.Submission.UI.Views;

namespace Galvelin.Submission.UI.Forms
{
    /// <summary>
    /// Hosts <see cref="DispensedClaimedAmountsReportView"/> with its presenter over the claims in
    /// the HealthFortress database named in the config file.
    /// </summary>
    public class DispensedClaimedAmountsReportForm : Form
    {
        /// <summary>
        /// The config key both report forms read, because FindClaimSubmissionForm also goes through
        /// CreateDbInfrastructure.
        /// </summary>
        internal const string ConnectionStringName = "HealthFortressDbConnectionString";

        private readonly DispensedClaimedAmountsReportPresenter _presenter;

        public DispensedClaimedAmountsReportForm()
        {
            Name = "DispensedClaimedAmountsReportForm";
            Text = "Dispensed vs Claimed Amounts Report";
            Icon = GlobalResources.GS;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            var view = new DispensedClaimedAmountsReportView { Name = "dispensedClaimedAmountsReportView", Dock = DockStyle.Fill };
            // The client area is copied from the view's own size before docking, so the form opens
            // at the size the view was laid out for.
            ClientSize = view.Size;
            Controls.Add(view);

            // One repository reads claims from the database and the other works with spreadsheet
            // files through a SpreadsheetManager; the presenter owns both.
            _presenter = new DispensedClaimedAmountsReportPresenter(view,
                new ClaimsRepository(CreateDbInfrastructure()),
                new XlsClaimsRepository(new SpreadsheetManager()));
        }

        /// <summary>
        /// The infrastructure over the connection string the main view has checked: MySQL/MariaDB
        /// (Galvelin.Common.MySql, found beside the program) for the providerName
        /// MySql.Data.MySqlClient, SQL Server otherwise.
        /// </summary>
        internal static IDbInfrastructure CreateDbInfrastructure()
        {
            // Only the exact provider name "MySql.Data.MySqlClient" selects the MySQL branch; any
            // other provider name, including an empty one, falls through to SQL Server.
            var isMySql = ConfigurationManager.ConnectionStrings[ConnectionStringName].ProviderName == "MySql.Data.MySqlClient";
            var dbInfrastructure = isMySql ? DbInfrastructureFactory.Create(DatabaseType.MySqlServer) : new SqlDbInfrastructure();
            // The connection details are looked up again by name for the chosen engine's
            // DatabaseType, so the string handed to Initialize matches the engine picked on the
            // line above.
            dbInfrastructure.Initialize(new BaseConnectionStringManager()
                .GetConnectionDetailsByName(ConnectionStringName, dbInfrastructure.DatabaseType).ConnectionString);
            return dbInfrastructure;
        }

        protected override void Dispose(bool disposing)
        {
            // The presenter is disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                _presenter.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
