/*
 * Builds the find-claim-submission window around its view and presenter. One database
 * infrastructure comes from DispensedClaimedAmountsReportForm.CreateDbInfrastructure. It backs the
 * claims, validation-message and transactions repositories and the unit-of-work factory. The same
 * claims and validation-message repository objects go both to the presenter and to the
 * ClaimsUpdateManager it receives. The presenter is disposed with the form.
 */
using System.Windows.Forms;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services.SpreadsheetService;
using Galvelin.Common.UnitOfWork;
using Galvelin.Submission.Presenters;
using Galvelin.Submission.PRIROTIA.Services;
using Galvelin.Submission.PRIROTIA.Services.Repositories;
using Galvelin.Submission.Resources;
using Galvelin.Submission.UI.Views;

namespace Galvelin.Submission.UI.Forms
{
    /// <summary>
    /// Hosts <see cref="FindClaimSubmissionView"/> with its presenter over the HealthFortress
    /// database named in the config file.
    /// </summary>
    public class FindClaimSubmissionForm : Form
    {
        private readonly FindClaimSubmissionPresenter _presenter;

        public FindClaimSubmissionForm()
        {
            Name = "FindClaimSubmissionForm";
            Text = "Find Claim Submission";
            Icon = GlobalResources.GS;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            var view = new FindClaimSubmissionView { Name = "findClaimSubmissionView", Dock = DockStyle.Fill };
            ClientSize = view.Size;
            Controls.Add(view);

            // A single infrastructure instance is shared by every repository and the unit-of-work
            // factory below, so all of them run against the same configured database.
            IDbInfrastructure dbInfrastructure = DispensedClaimedAmountsReportForm.CreateDbInfrastructure();
            var claimsRepository = new ClaimsRepository(dbInfrastructure);
            var validationMessagesRepository = new ValidationMessagesRepository(dbInfrastructure);
            // The claims and validation-message repositories are passed twice: directly to the
            // presenter and inside the ClaimsUpdateManager. Replacing one of them means replacing
            // it in both places.
            _presenter = new FindClaimSubmissionPresenter(view,
                claimsRepository,
                validationMessagesRepository,
                new XlsClaimsRepository(new SpreadsheetManager()),
                new ClaimsValidationService(),
                new ClaimsUpdateManager(claimsRepository, validationMessagesRepository,
                    new TransactionsRepository(dbInfrastructure),
                    new DbInfrastructureUnitOfWorkFactory(dbInfrastructure)));
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the presenter only on an explicit Dispose keeps finalizer calls away from
            // managed objects.
            if (disposing)
            {
                _presenter.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
