/*
 * Connects a claim search view to the claims repositories and services: the view raises events,
 * and the handlers for search, export and import do the work in a background task whose
 * continuation reports back to the view on the synchronization context captured when the handler
 * runs. Export searches with activities and diagnoses, adds validation messages and writes a
 * workbook; import parses a workbook, checks it against stored claims and applies it. Payer
 * lookups run synchronously on the caller's thread. Handlers are attached in the constructor and
 * detached in Dispose, so the view must outlive the presenter's use of it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Falcon.Shafafiya;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Submission.PRIROTIA.Entities;
using Galvelin.Submission.PRIROTIA.Services.Contracts;
using Galvelin.Submission.PRIROTIA.Services.Repositories.Contracts;
using Galvelin.Submission.Properties;
using Galvelin.Submission.Repositories;
using Galvelin.Submission.Resources;
using Galvelin.Submission.UI.Views;
using Humanizer;
using SearchOption = Galvelin.Submission.PRIROTIA.Entities.SearchOption;

namespace Galvelin.Submission.Presenters
{
    /// <summary>
    /// Presenter for searching claims and for exporting and re-importing them through Excel; every
    /// view event hooked here is unhooked in Dispose.
    /// </summary>
    public class FindClaimSubmissionPresenter : IDisposable
    {
        private readonly IFindClaimSubmissionView _findClaimSubmissionView;
        private readonly IClaimsRepository _claimsRepository;
        private readonly IValidationMessagesRepository _validationMessagesRepository;
        private readonly IXlsClaimsRepository _xlsClaimsRepository;
        private readonly IClaimValidationService _claimValidationService;
        private readonly IClaimsUpdateManager _claimsUpdateManager;
        /// <summary>
        /// Label of the first status option, which stands for any status rather than a real one.
        /// </summary>
        private const string ANY_STATUS = "Any status";

        public FindClaimSubmissionPresenter(IFindClaimSubmissionView findClaimSubmissionView,
          IClaimsRepository claimsRepository,
          IValidationMessagesRepository validationMessagesRepository,
          IXlsClaimsRepository xlsClaimsRepository,
          IClaimValidationService claimValidationService,
          IClaimsUpdateManager claimsUpdateManager)
        {
            _findClaimSubmissionView = findClaimSubmissionView;
            _claimsRepository = claimsRepository;
            _validationMessagesRepository = validationMessagesRepository;
            _xlsClaimsRepository = xlsClaimsRepository;
            _claimValidationService = claimValidationService;
            _claimsUpdateManager = claimsUpdateManager;

            // Each handler is a method group, so Dispose can remove exactly the same delegates
            // with -=.
            _findClaimSubmissionView.SearchClaims += OnFindClaimSubmissionSearchClaimsHandler;
            _findClaimSubmissionView.Initialize += OnFindClaimSubmissionInitializeHandler;
            _findClaimSubmissionView.SearchPayer += OnSearchPayerHandler;
            _findClaimSubmissionView.StrictSearchPayer += OnStrictSearchPayerHandler;
            _findClaimSubmissionView.ExportToExcel += OnExportToExcelHandler;
            _findClaimSubmissionView.ImportFromExcel += OnImportFromExcelHandler;
        }

        /// <summary>
        /// Parses the workbook, loads the matching stored claims by id, and imports only when
        /// validation returns no errors, so a workbook with any error changes nothing.
        /// </summary>
        private Task OnImportFromExcelHandler(string fileName)
        {
            // No LongRunning option here, unlike export and search, so the work goes to the
            // default thread pool.
            return Task.Factory.StartNew(() =>
            {
                var xlsClaims = _xlsClaimsRepository.ParseClaims(fileName);
                // The id list is built from the parsed rows, so only stored claims that appear in
                // the workbook are loaded for comparison.
                var dbClaims = _claimsRepository.GetClaimsByIds(xlsClaims?.Select(x => x.Id).ToList());
                // Validation sees both the workbook rows and their stored counterparts before
                // anything is written.
                var validationErrors = _claimValidationService.ValidateClaims(xlsClaims, dbClaims);
                if (validationErrors.IsNullOrEmpty()) _claimsUpdateManager.ImportClaims(xlsClaims, dbClaims);
                // Wrapped in an anonymous object so the continuation can tell a normal result with
                // errors apart from a null result.
                return new { errors = validationErrors };
            }).ContinueWith(task =>
            {
                // Result is only read after this check, because reading Result on a faulted task
                // would throw again inside the continuation.
                if (task.IsFaulted || task.IsCanceled)
                {
                    // The full exception goes to the log while the user sees only the generic
                    // message.
                    if (task.Exception != null) LoggingService.Log.Error(task.Exception.ToString());
                    _findClaimSubmissionView.ShowErrorMessage(ErrorMessages.ExceptionMessage);
                    return;
                }

                if (task.Result == null)
                {
                    _findClaimSubmissionView.ShowErrorMessage(ErrorResources.ImportReturnedNull);
                    return;
                }

                // A non-empty error list means nothing was imported, and the view gets the full
                // report instead of a message.
                if (!task.Result.errors.IsNullOrEmpty())
                {
                    _findClaimSubmissionView.ShowValidationReport(task.Result.errors);
                    return;
                }

                // Reached only when no fault occurred and the error list was null or empty,
                // meaning ImportClaims ran.
                _findClaimSubmissionView.ShowSuccessfulMessage(ErrorResources.ClaimsImportSuccessful);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Validation messages are fetched only for distinct, non-null transaction ids of the found
        /// claims.
        /// </summary>
        private Task OnExportToExcelHandler(ClaimSearchCriteria searchCriteria, string fileName)
        {
            // The returned task is the continuation, so whoever awaits it resumes only after the
            // view has been told the outcome.
            return Task.Factory.StartNew(() =>
            {
                var claims = _claimsRepository.SearchClaimsWithActivitiesAndDiagnoses(searchCriteria);
                // For example, claims with ids T1, T1, null and T2 give the list [T1, T2].
                var validationMessages = _validationMessagesRepository.GetValidationMessagesByTransactionIdList(claims?.Select(x => x.TransactionUniqueId).Where(x => x != null).Distinct().ToList());
                // Claims and their messages go to the repository together so the report can put
                // each message with its claim.
                _xlsClaimsRepository.SaveReport(claims, validationMessages, fileName);
            }, TaskCreationOptions.LongRunning).ContinueWith(task =>
            {
                if (task.IsFaulted || task.IsCanceled)
                {
                    // Starts as the generic text and is replaced only if an IOException is found
                    // below.
                    var message = ErrorMessages.ExceptionMessage;

                    // Flattened so nested aggregate exceptions are searched too; the first
                    // IOException's message, such as a locked target file, is shown instead of the
                    // generic text.
                    if(task.Exception != null)
                    {
                        var exception = task.Exception.Flatten();
                        LoggingService.Log.Error(exception.ToString());

                        if(!exception.InnerExceptions.IsNullOrEmpty())
                        {
                            // Only the first IOException counts; other exception types keep the
                            // generic message.
                            var inner = exception.InnerExceptions.FirstOrDefault(x => x is IOException);
                            if(inner != null) message = inner.Message;
                        }
                    }

                    _findClaimSubmissionView.ShowErrorMessage(message);

                    return;
                }

                // Shown before the folder check, so success is reported even when the file is not
                // found afterwards.
                _findClaimSubmissionView.ShowSuccessfulMessage(ErrorResources.ClaimsExportSuccessful);

                // The folder opens only if the report file exists and its directory can be found.
                if (File.Exists(fileName))
                {
                    var fileInfo = new FileInfo(fileName);
                    if (Directory.Exists(fileInfo.DirectoryName))
                    {
                        // Passing a directory path to Process.Start hands it to the shell, which
                        // opens the folder holding the saved report.
                        Process.Start(fileInfo.DirectoryName);
                    }
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Returns null for empty input or text made only of colons and whitespace, before looking
        /// up the payer.
        /// </summary>
        private InsuranceLicense OnStrictSearchPayerHandler(string strPayerDescription)
        {
            // Null and empty input both return null without touching the repository.
            if(string.IsNullOrEmpty(strPayerDescription)) return null;

            // Split pieces are trimmed and blanks dropped; for example ":" gives ["", ""], nothing
            // is left, and the method returns null.
            if (strPayerDescription.Split(':').Select(x => x.Trim()).Where(x => !string.IsNullOrEmpty(x)).ToList().IsNullOrEmpty())
                return null;

            // A payer chosen in the picker reads "License : Name"; the licence is looked up.
            var result = PayerLicensesRepository.GetCode(strPayerDescription.Split(':')[0].Trim());
            // An unknown licence code gives null, so the caller gets no payer.
            if (result == null) return null;

            // The code becomes the licence and the description the name, so the result has the
            // same shape as a picker entry.
            return new InsuranceLicense
            {
                License = result.Code,
                Name = result.Description
            };
        }

        /// <summary>
        /// Unlike the strict lookup, the input is passed to GetCode without checks; no match gives
        /// null rather than an empty list.
        /// </summary>
        private IList<InsuranceLicense> OnSearchPayerHandler(string strPayerDescription)
        {
            // The whole text is used as the code; "A123 : Clinic" would be looked up as is, not
            // split at the colon.
            var result = PayerLicensesRepository.GetCode(strPayerDescription);
            if (result == null) return null;

            // At most one payer can match, so the list holds a single entry.
            return new List<InsuranceLicense>
            {
                new InsuranceLicense
                {
                    License = result.Code,
                    Name = result.Description
                }
            };
        }

        /// <summary>
        /// Sets the status choices in a fixed order: any status, then Accepted, Pending and
        /// Rejected.
        /// </summary>
        private void OnFindClaimSubmissionInitializeHandler()
        {
            // The first option, with value None, stands for searching across all statuses.
            _findClaimSubmissionView.Statuses = new List<SearchOption>
            {
              new SearchOption
              {
                // The fixed label is used here because StatusEnum.None is not passed through
                // Humanize like the other values.
                Description = ANY_STATUS,
                Value = StatusEnum.None
              },
              new SearchOption
              {
                Description = StatusEnum.Accepted.Humanize(),
                Value = StatusEnum.Accepted
              },
              new SearchOption
              {
                Description = StatusEnum.Pending.Humanize(),
                Value = StatusEnum.Pending
              },
              new SearchOption
              {
                Description = StatusEnum.Rejected.Humanize(),
                Value = StatusEnum.Rejected
              }
            };
        }

        private Task OnFindClaimSubmissionSearchClaimsHandler(ClaimSearchCriteria searchCriteria)
        {
            // The continuation returns nothing; the search result is handed on only through the
            // view's properties.
            return Task.Factory.StartNew(() => _claimsRepository.SearchClaims(searchCriteria), TaskCreationOptions.LongRunning).ContinueWith(task =>
            {
                // Cancellation is treated like a fault; the logging step is skipped when no
                // exception is attached.
                if (task.IsFaulted || task.IsCanceled)
                {
                    if(task.Exception != null) LoggingService.Log.Error(task.Exception.ToString());
                    _findClaimSubmissionView.ShowErrorMessage(ErrorMessages.ExceptionMessage);
                    return;
                }

                // A null search result shows a zero count and clears the claim list.
                _findClaimSubmissionView.ClaimsTotalCount = task.Result?.TotalCount ?? 0;
                // TotalCount and List are read from the same result, so the count and the shown
                // rows match.
                _findClaimSubmissionView.Claims = task.Result?.List;

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Detaches every handler attached in the constructor, so the view no longer calls into
        /// this presenter once it is disposed.
        /// </summary>
        public void Dispose()
        {
            _findClaimSubmissionView.SearchClaims -= OnFindClaimSubmissionSearchClaimsHandler;
            _findClaimSubmissionView.Initialize -= OnFindClaimSubmissionInitializeHandler;
            _findClaimSubmissionView.SearchPayer -= OnSearchPayerHandler;
            _findClaimSubmissionView.StrictSearchPayer -= OnStrictSearchPayerHandler;
            _findClaimSubmissionView.ExportToExcel -= OnExportToExcelHandler;
            _findClaimSubmissionView.ImportFromExcel -= OnImportFromExcelHandler;
        }
    }
}
