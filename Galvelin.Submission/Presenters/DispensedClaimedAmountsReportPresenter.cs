/*
 * Runs the dispensed/claimed amounts report export for a view. The constructor subscribes to the
 * view's GenerateReport event. Each request searches claims and writes them to the chosen file on
 * a long-running background task. A continuation on the caller's synchronization context then
 * reports failure or success back to the view. Dispose removes the subscription, so the view no
 * longer reaches this presenter.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Galvelin.Common.Services;
using Galvelin.Submission.PRIROTIA.Entities;
using Galvelin.Submission.PRIROTIA.Services.Repositories.Contracts;
using Galvelin.Submission.UI.Views;
using Galvelin.Submission.Resources;
using Galvelin.Common.Templates;

namespace Galvelin.Submission.Presenters
{
    public class DispensedClaimedAmountsReportPresenter : IDisposable
    {
        private readonly IDispensedClaimedAmountsReportView _dispensedClaimedAmountsReportView;
        private readonly IClaimsRepository _claimsRepository;
        private readonly IXlsClaimsRepository _xlsClaimsRepository;

        public DispensedClaimedAmountsReportPresenter(IDispensedClaimedAmountsReportView dispensedClaimedAmountsReportView, IClaimsRepository claimsRepository, IXlsClaimsRepository xlsClaimsRepository)
        {
            _dispensedClaimedAmountsReportView = dispensedClaimedAmountsReportView;
            _xlsClaimsRepository = xlsClaimsRepository;
            _claimsRepository = claimsRepository;

            _dispensedClaimedAmountsReportView.GenerateReport += OnGenerateReportHandler;
        }

        /// <summary>
        /// The scheduler is captured from the thread raising the event, so the event must be raised
        /// from a thread that has a synchronization context (such as the UI thread), or
        /// FromCurrentSynchronizationContext throws.
        /// </summary>
        private Task OnGenerateReportHandler(ClaimSearchCriteria searchCriteria, string filePath)
        {
            return Task.Factory.StartNew(() =>
            {
                var claims = _claimsRepository.SearchDispensedClaimedClaimsWithActivities(searchCriteria);
                _xlsClaimsRepository.SaveClaimedDispensedReport(claims, filePath);
            }, TaskCreationOptions.LongRunning).ContinueWith(task =>
            {
                // The task returned to the view is this continuation, which handles the failure
                // itself, so awaiting it does not rethrow the search or save exception.
                if (task.IsFaulted || task.IsCanceled)
                {
                    // A cancelled task carries no exception, so only the user message is shown in
                    // that case.
                    if(task.Exception != null) LoggingService.Log.Error(task.Exception.ToString());
                    _dispensedClaimedAmountsReportView.ShowErrorMessage(ErrorMessages.ExceptionMessage);
                    return;
                }

                _dispensedClaimedAmountsReportView.ShowSuccessfulMessage(ErrorResources.ClaimsExportSuccessful);

                // Only after a success message is the target folder opened, and only if both the
                // file and its directory exist on disk.
                if (File.Exists(filePath))
                {
                    var fileInfo = new FileInfo(filePath);
                    if (Directory.Exists(fileInfo.DirectoryName))
                    {
                        Process.Start(fileInfo.DirectoryName);
                    }
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void Dispose()
        {
            _dispensedClaimedAmountsReportView.GenerateReport -= OnGenerateReportHandler;
        }
    }
}
