using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galvelin.Common;
using Galvelin.Common.Extensions;
using Galvelin.Common.Services.ZipArchivingService;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Entities;
using Galvelin.Connect.Services.Repositories;
using Galvelin.Connect.Services.Repositories.Csv;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Core.Connectors;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.UI.ViewServiceLayer.ViewModel;
using Galvelin.Connectivity.UI.ViewServiceLayer.Views;
using Galvelin.Connectivity.UI.ViewServiceLayer.Resources;
using Galvelin.Connect.Services.Extensions;
using PostOfficeLogin = Galvelin.Connectivity.Common.Entities.PostOfficeLogin;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Presenters
{
    /// <summary>A presenter between <see cref="IUploadTransactionsView"/> and <see cref="IPostOfficeConnector"/>.</summary>
    public class UploadTransactionsPresenter : IDisposable
    {
        private readonly IUploadTransactionsView _view;
        private readonly IValidationReportCsvRepository _validationReportCsvRepository;
        private readonly IXmlGeneratorFactory _transactionGeneratorFactory;
        private readonly IPostOfficeConnector _postOfficeConnector;
        private readonly IList<PostOfficeTransaction> _transactions;
        private readonly IList<PostOfficeLogin> _logins;

        /// <summary>Initializes a new instance of the <see cref="UploadTransactionsPresenter" /> class.</summary>
        /// <param name="view">The view for the presenter.</param>
        /// <param name="validationReportCsvRepository">The validation report CSV repository.</param>
        /// <param name="transactionGeneratorFactory">The transaction generator factory service.</param>
        /// <param name="postOfficeConnector">The post office connector which will handle all communications with Post Office</param>
        /// <param name="transactions">The collection of transactions which will be uploaded to the Post Office</param>
        /// <param name="logins">The collection of the user's logins</param>
        public UploadTransactionsPresenter(IUploadTransactionsView view,
            IValidationReportCsvRepository validationReportCsvRepository,
            IXmlGeneratorFactory transactionGeneratorFactory,
            IPostOfficeConnector postOfficeConnector,
            IList<PostOfficeTransaction> transactions,
            IList<PostOfficeLogin> logins)
        {
            _view = view;
            _validationReportCsvRepository = validationReportCsvRepository;
            _transactionGeneratorFactory = transactionGeneratorFactory;
            _postOfficeConnector = postOfficeConnector;
            _transactions = transactions;
            _logins = logins;

            _view.OpenReport += OnOpenReportHandler;
            _view.OpenFileContent += OnOpenFileContentHandler;
            _view.UploadTransactions += OnUploadTransactionsHandler;

            _view.Transactions = transactions;
            // Logins must hold at least one entry here; First throws on an empty list.
            _view.PostOfficeEnvironmentType = logins.First().PostOfficeType;
        }

        /// <summary>
        /// fileId is an index into the transaction list, not a database id.
        /// </summary>
        private void OnOpenFileContentHandler(int fileId)
        {
            var transactionFile = _transactionGeneratorFactory.GetPostOfficeFile(_transactions[fileId],
                "Galvelin Connectivity UI", null);

            _view.OpenFileContentViewer(transactionFile.Content);
        }

        /// <summary>
        /// Keys are report file names and values are the raw report bytes; errors from all reports
        /// are merged into one list.
        /// </summary>
        private void OnOpenReportHandler(IDictionary<string, byte[]> errorReportsDictionary)
        {
            var allErrors = new List<UploadValidationErrorMessage>();
            foreach (var errorReportFileData in errorReportsDictionary)
            {
                allErrors.AddRange(_validationReportCsvRepository.GetErrorMessages(
                    errorReportFileData.Key,
                    errorReportFileData.Value));
            }

            _view.OpenReportForm(allErrors, errorReportsDictionary);
        }

        /// <summary>
        /// Upload selected in <see cref="IUploadTransactionsView"/> transactions to the Post Office.
        /// </summary>
        /// <param name="token">The token used to cancel the task.</param>
        private void OnUploadTransactionsHandler(CancellationToken token)
        {
            // Stops before any background work starts, so no transaction is touched when no
            // credentials exist.
            if (_logins.IsNullOrEmpty())
            {
                _view.ShowErrorMessage(
                    $"{GetPostOfficeName()} credentials are not specified. Please add {GetPostOfficeName()} credentials to upload transactions.",
                    "Credentials are not specified");

                return;
            }

            // Runs off the calling thread on the default scheduler (not a UI scheduler the caller
            // may run under), so view methods below are called from worker threads.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var options = new ParallelOptions { CancellationToken = token };
                    // Each index is processed on its own; a failure in one file is reported for
                    // that index and does not stop the others.
                    Parallel.For(0, _transactions.Count, options, i =>
                    {
                        // The flag is changed only for this upload and must be restored on both
                        // success and failure.
                        var oldDispositionFlag = _transactions[i].DispositionFlag;
                        try
                        {
                            // Skip uploading if upload has already been successful.
                            var uploadFile = _view.UploadFiles.FirstOrDefault(x => x.Id == i);
                            if (uploadFile != null && uploadFile.UploadStatus == UploadStatusEnum.Success)
                                return;

                            // Mark for the transactions sender id because only that will contains in the transaction file.
                            // The problem is when we shouldn't determinate the sender id (for upload as validate) then we can work with any login different from the actual.
                            var login = _logins.FirstOrDefault(x => x.Licenses.Contains(_transactions[i].SenderId.Value))
                                        // OR any other login if didn't find by task stipulations.
                                        ?? _logins.FirstOrDefault();

                            // Write file name because if a Transaction have been created by an other instance 
                            // of the Presenter we should not to create a new file name.
                            _transactions[i].TransactionFileName = uploadFile?.TransactionFile;

                            // Set the dispositionFlag as "validate" because this upload will not actually process the claims
                            // Set default disposition flag as a "Normal flow" because validation process causes issues with ABM Claim Receiving Service.
                            if (_view.IsValidate)
                            {
                                // Only these environment types get the Validate flag; all others
                                // are sent with Normal even in validate mode.
                                _transactions[i].DispositionFlag = login.PostOfficeType == PostOfficeEnvironmentTypeEnum.Saudi_UAT ||
                                                                   login.PostOfficeType == PostOfficeEnvironmentTypeEnum.Saudi_UAT_Old ||
                                                                   login.PostOfficeType == PostOfficeEnvironmentTypeEnum.Unavailable
                                                                       ? DispositionFlagEnum.Validate.ToSourceableEnum()
                                                                       : DispositionFlagEnum.Normal.ToSourceableEnum();
                            }

                            var fileContent = _transactionGeneratorFactory.GetPostOfficeFile(_transactions[i],
                                "Galvelin Connectivity UI", null);

                            // For "claims.zip", the generated content is zipped as one entry named
                            // "claims.xml"; any other extension sends the content as is.
                            var transactionFile = Path.GetExtension(_transactions[i].TransactionFileName) == ".zip"
                                ? ZipArchivingManager.ZipContent(
                                    fileContent.Content, Path.ChangeExtension(_transactions[i].TransactionFileName, "xml"))
                                : fileContent.Content;

                            // Last cancellation point for this file; once the upload call starts
                            // it runs to completion.
                            options.CancellationToken.ThrowIfCancellationRequested();
                            var response = _postOfficeConnector.UploadTransaction(login,
                                new UploadingSettings(_transactions[i].TransactionFileName, transactionFile));

                            // Restored before the status is shown, so the transaction keeps its
                            // own flag after a validate-only upload.
                            _transactions[i].DispositionFlag = oldDispositionFlag;

                            _view.UpdateUploadStatus(i, response);
                        }
                        catch (OperationCanceledException)
                        {
                            _transactions[i].DispositionFlag = oldDispositionFlag;
                            throw;
                        }
                        catch (Exception error)
                        {
                            _transactions[i].DispositionFlag = oldDispositionFlag;
                            _view.ShowUnexpectedErrorMessage(error, i);
                        }

                    });

                    // Not reached when cancellation stops Parallel.For; the exception goes to the
                    // outer catch instead.
                    _view.ShowUploadFinishedMessage();
                }
                catch (OperationCanceledException)
                {
                    // Cancelled by the user; no error is shown.
                }
                catch (Exception error)
                {
                    _view.ShowUnexpectedErrorMessage(error);
                }
            }, token, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>Free up resources.</summary>
        public void Dispose()
        {
            _view.OpenReport -= OnOpenReportHandler;
            _view.UploadTransactions -= OnUploadTransactionsHandler;
        }

        /// <summary>
        /// The name used in messages depends on whether the environment is a KSA one.
        /// </summary>
        private string GetPostOfficeName()
        {
            return _view.PostOfficeEnvironmentType.IsKsaEnvironment()
                ? "ABM Server"
                : "Post Office";
        }
    }
}
