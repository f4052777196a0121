/*
 * Connects the main window to the license, file-folder, transaction and code-update services. The
 * constructor subscribes handlers to view and service events, and each handler reads view state,
 * calls a service and writes results back to the view. Selecting an Excel file records its
 * directory, derives the output directory and loads the file to detect its types. Generating
 * clears earlier results, deletes the output directory and starts generation. The Completed event
 * then brings control back to one handler that reports an error, problems, an empty file or
 * success. Dispose removes every subscription the constructor made.
 */
#region

using Falcon.Services.Contracts;
using Galvelin.Common.Services;
using Galvelin.Connectivity.Core.Connectors;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Exceptions;
using Galvelin.Submission.Repositories;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.Services.Patterns;
using Galvelin.Submission.UI.PostOfficeLogins;
using Galvelin.Submission.UI.Views;
using System;
using System.Threading.Tasks;

#endregion

namespace Galvelin.Submission.Presenters
{
    public class MainPresenter : IDisposable
    {
        #region Fields

        private readonly IMainView _view;
        private readonly ILicenseValidationService _licenseValidationService;
        private readonly IFileFolderService _fileFolderService;
        private readonly ITransactionService _transactionService;
        private readonly ICodesUpdater _falconService;
        private readonly IAppSettings _appSettings;

        #endregion

        #region Public constructors

        public MainPresenter(IMainView view, ILicenseValidationService licenseValidationService, IFileFolderService fileFolderService, ITransactionService transactionService, ICodesUpdater falconService, IAppSettings appSettings)
        {
            _view = view;
            _licenseValidationService = licenseValidationService;
            _fileFolderService = fileFolderService;
            _transactionService = transactionService;
            _falconService = falconService;
            _appSettings = appSettings;
            // This is set before any event is wired, so the view starts browsing from the
            // directory the file-folder service returns.
            _view.LastOpenDirectory = _fileFolderService.GetLastOpenDirectory();

            _view.UpdateComboBoxPostOfficeTypes += UpdateComboBoxPostOfficeTypesHandler;
            _view.UpdateComboBoxValidationRules += UpdateComboBoxValidationRules;
            _view.SelectExcelFile += SelectExcelFileHandler;
            _view.OpenLogFolder += OpenLogFolderHandler;
            _view.OpenFolder += OpenFolderHandler;
            _view.Generate += BeginGenerateHandler;
            _view.Upload += UploadHandler;
            _view.LinkVerificationErrorsClick += LinkVerificationErrorsHandler;
            _view.LinkValidationErrorsClick += LinkValidationErrorsHandler;
            _view.FalconStartUpdate += FalconStartUpdateHandler;
            // Generation results are handled from this event, not by awaiting the Task that
            // BeginGenerateHandler returns to the view.
            _transactionService.Completed += EndGenerateHandler;
            _falconService.UpdateFailed += FalconUpdateFailedHandler;
        }

        #endregion

        #region Private methods

        private void UpdateComboBoxPostOfficeTypesHandler()
        {
            
            // The current transaction type is converted against the current post-office type and
            // read before UpdateTransactionTypes rebuilds the list. It is then written back, so
            // the selection carries across the rebuild.
            var type = TransactionTypeItemsRepository.Converter(_view.PostOfficeType, _view.TransactionType);
            _view.UpdateTransactionTypes(_appSettings, _licenseValidationService.LicenseService);
            _view.TransactionType = type;
        }

        private void UpdateComboBoxValidationRules()
        {
            _view.ComboBoxValidationRules.DataSource = PostOfficeTypeItemRepository.GetDataSource(_licenseValidationService.LicenseService);
            // Index 0 selects the first licensed post-office type, and DisplayMember makes each
            // item show its Name property.
            _view.ComboBoxValidationRules.SelectedIndex = 0;
            _view.ComboBoxValidationRules.DisplayMember = "Name";
        }

        private void SelectExcelFileHandler()
        {
            _view.IsUploadVisible = false;
            _view.IsOpenOutputFolderLinkVisible = false;
            _view.StatisticClear();
            _fileFolderService.RememberLastOpenedDirectory(_view.ExcelFileName);
            // The output directory derived from the chosen file is stored on the view, where
            // OpenFolderHandler and BeginGenerateHandler later read it.
            _view.OutputDirectory = _fileFolderService.GetOutputDirectory(_view.ExcelFileName);
            LoadFile();
        }

        private void OpenLogFolderHandler()
        {
            bool isLogPresent = _fileFolderService.OpenLogDirectory();
            if (!isLogPresent)
                _view.ShowErrorMessage(GlobalResources.LogDirectoryDoesNotYetExist);
        }

        private void OpenFolderHandler()
        {
            bool isOutputPresent = _fileFolderService.OpenDirectory(_view.OutputDirectory);
            if (!isOutputPresent)
                _view.ShowErrorMessage(GlobalResources.OutputFilesDirectoryDoesNotExist);
        }

        private Task BeginGenerateHandler()
        {
            _view.IsUploadVisible = false;
            _view.IsOpenOutputFolderLinkVisible = false;
            _view.StatisticClear();
            // The whole output directory is removed first, so files from an earlier run do not
            // stay beside the new output.
            _fileFolderService.RemoveOutputDirectory(_view.OutputDirectory);

            // Generation uses the post-office and transaction types now on the view, which the
            // user may have changed after LoadFile set them.
            return _transactionService.Generate(_view.ExcelFileName, _view.PostOfficeType, _view.TransactionType);
        }

        /// <summary>
        /// Picks one outcome in this order: an exception, verification errors, zero transactions,
        /// validation errors, then success with or without a warnings link. Every early return
        /// leaves the upload button hidden, because it is made visible only after the
        /// validation-error check.
        /// </summary>
        private void EndGenerateHandler()
        {
            var exception = _transactionService.Exception;
            if (exception != null)
            {
                if (exception is SubmissionException)
                {
                    _view.ShowErrorMessage(exception.Message);
                }
                else if (exception.Source == "DoH Personal Profile Service")
                {
                    _view.ShowErrorMessage(exception.Message);
                }
                else
                {
                    _view.ShowErrorMessage(exception.Message);
                }
                // Whichever branch ran, the full exception text, including the stack trace, is
                // logged after the message is shown.
                LoggingService.Log.Error(exception.ToString());
            }
            else
            {
                if (_transactionService.VerificationErrors.Errors.Count > 0)
                {
                    // Passing true opens the report as a question; no statistics are shown and the
                    // output-folder link stays hidden.
                    ShowVerificationErrorsReport(true);
                    return;
                }

                // This is reached only when verification passed; a file with zero transactions
                // gets a fixed message and no statistics.
                if (_transactionService.TransactionsCount == 0)
                {
                    _view.ShowErrorMessage("Your Excel file contains no data. Please choose another file.");
                    return;
                }

                // From here on output was produced, so the folder link and both tables are shown
                // even if validation errors follow.
                _view.IsOpenOutputFolderLinkVisible = true;
                _view.StatisticSetData(_transactionService.GenerateTransactionFilesTable(), _transactionService.GenerateSummaryTable());

                if (_transactionService.ValidationErrors.IsErrorsPresent)
                {
                    ShowValidationErrorsReport(true);
                    return;
                }

                _view.IsUploadVisible = true;
                // Upload appears only after validation found no errors, and it is enabled only
                // when the license allows upload.
                _view.IsUploadEnable = _licenseValidationService.IsEnableUploadButton;

                if (_transactionService.ValidationErrors.IsWarningPresent)
                {
                    // Warnings alone still count as success. The form receives
                    // LinkValidationErrorsHandler, which opens the validation report without the
                    // question flag.
                    ShowSuccessfulForm(LinkValidationErrorsHandler);
                    return;
                }

                ShowSuccessfulForm();
            }
        }

        /// <summary>
        /// Builds a connector for the current organisation type from the global connectivity
        /// settings. It then opens the upload form with that connector and the transactions held by
        /// the transaction repository.
        /// </summary>
        private void UploadHandler()
        {
            IPostOfficeConnector connector = null;
            // An organisation type outside these leaves the connector null, so the upload form does
            // not open.
            switch (this._view.PostOfficeType)
            {
                case OrganizationType.Doh:
                case OrganizationType.DohPrirotia:
                    connector = new DohPostOfficeConnectorBuilder().BuildWithCustomConnectivitySettings(GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings);
                    break;
                case OrganizationType.Obtatia:
                    connector = new ObtatiaPostOfficeConnectorBuilder().BuildWithCustomConnectivitySettings(GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings);
                    break;
                case OrganizationType.Ksa:
                    connector = new KsaPostOfficeConnectorBuilder().BuildWithCustomConnectivitySettings(GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings);
                    break;
            }

            if (connector != null)
                this._view.ShowUploadForm(connector, this._transactionService.TransactionsRepository.Transactions);
        }

        private void LinkVerificationErrorsHandler()
        {
            ShowVerificationErrorsReport();
        }

        private void LinkValidationErrorsHandler()
        {
            ShowValidationErrorsReport();
        }

        private void FalconStartUpdateHandler()
        {
            _falconService.UpdateStart();
        }

        private void FalconUpdateFailedHandler(AggregateException e)
        {
            // Update failures are logged in full and not shown to the user.
            LoggingService.Log.Error(e.ToString());
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Removes the twelve subscriptions the constructor made. Without this, the view and
        /// services keep references to the presenter and its handlers keep running.
        /// </summary>
        public void Dispose()
        {
            _view.UpdateComboBoxPostOfficeTypes -= UpdateComboBoxPostOfficeTypesHandler;
            _view.UpdateComboBoxValidationRules -= UpdateComboBoxValidationRules;
            _view.SelectExcelFile -= SelectExcelFileHandler;
            _view.OpenLogFolder -= OpenLogFolderHandler;
            _view.OpenFolder -= OpenFolderHandler;
            _view.Generate -= BeginGenerateHandler;
            _view.Upload -= UploadHandler;
            _view.LinkVerificationErrorsClick -= LinkVerificationErrorsHandler;
            _view.LinkValidationErrorsClick -= LinkValidationErrorsHandler;
            _view.FalconStartUpdate -= FalconStartUpdateHandler;
            _transactionService.Completed -= EndGenerateHandler;
            _falconService.UpdateFailed -= FalconUpdateFailedHandler;
        }

        #endregion

        #region Private methods

        private void LoadFile()
        {
            BaseFilePattern results = _transactionService.LoadExcelFile(_view.ExcelFileName);
            _view.PostOfficeType = results.PostOfficeType;
            // The transaction-type list is rebuilt for the new post-office type before the
            // detected transaction type is assigned, so that type is chosen from the matching
            // list.
            _view.UpdateTransactionTypes(_appSettings, _licenseValidationService.LicenseService);

            _view.TransactionType = results.TransactionType;
            if (results.TransactionType == SubTransactionTypeEnum.None)
            {
                _view.ShowUnableToRecognizeTransactionTypeForm(_licenseValidationService.LicenseService);
            }
        }

        private void ShowVerificationErrorsReport(bool isQuestion = false)
        {
            _view.ShowVerificationReport(_transactionService.VerificationErrors, isQuestion);
        }

        private void ShowValidationErrorsReport(bool isQuestion = false)
        {
            _view.ShowValidationReport(_transactionService.ValidationErrors.Errors, isQuestion);
        }

        /// <summary>
        /// A TransactionsCount of exactly 1 picks the singular wording. OpenFolderHandler becomes
        /// the open-folder action, and a null validationWarnings leaves no warnings action.
        /// </summary>
        private void ShowSuccessfulForm(SubmissionVoidHandler validationWarnings = null)
        {
            _view.ShowSuccessfulMessage(
                _transactionService.TransactionsCount == 1, OpenFolderHandler, _appSettings,
                _licenseValidationService.IsEnableUploadButton, validationWarnings);
        }

        #endregion
    }
}
