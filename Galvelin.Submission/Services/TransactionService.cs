/*
 * Coordinates one generation run from an Excel file to saved transaction files. Generate loads the
 * workbook on the calling thread, then runs the pipeline on a long-running task: verify the sheet
 * layout against the expected pattern, parse into a repository, check licenses, split, build XML,
 * validate and save. Results and failures come back through shared state rather than through the
 * task. The error repositories, TransactionsRepository and Exception are set, and then Completed
 * fires on the caller's synchronization context. The table methods read whatever the last run
 * left.
 */
using System;
using System.Threading.Tasks;
using GemBox.Spreadsheet;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Exceptions;
using Galvelin.Submission.Extensions;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Services.Excel;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.Services.Patterns;
using Galvelin.Submission.Services.Transactions;

using Galvelin.Submission.UI.Views;
using ExcelFile = GemBox.Spreadsheet.ExcelFile;

namespace Galvelin.Submission.Services
{
    public class TransactionService : ITransactionService
    {
        /// <summary>
        /// These four fields are written by Generate and read by GenerationStart on the worker
        /// thread.
        /// </summary>
        private OrganizationType _postOfficeType;
        private SubTransactionTypeEnum _transactionType;
        private string _excelFilePath;
        private string _excelFileName;

        private readonly ITransactionFactory _transactionFactory;
        private readonly IFilePattens _filePattens;
        private readonly IExcelFileManager _excelFileInfo;
        private readonly IFileFolderService _fileFolderService;
        private ITransactionManager _transactionManager;
        private readonly ILicenseValidationService _licenseValidationManager;
        private readonly IDohPersonalProfileService _personalProfileService;
        private readonly ITransactionSplitter _transactionSplitter;
        private readonly ILicenseService _licenseService;
        private readonly IValidationService _validationService;
        private readonly IAppSettings _appSettings;

        public IVerificationErrorsRepository VerificationErrors { get; }

        public IValidationErrorsRepository ValidationErrors { get; }

        public event SubmissionVoidHandler Completed;

        public Exception Exception { get; private set; }

        public int TransactionsCount => TransactionsRepository?.TransactionsCount ?? 0;

        public ITransactionsRepository TransactionsRepository { get; private set; }

        public TransactionService(ITransactionFactory transactionFactory, IFilePattens filePattens, IExcelFileManager excelFileInfo
            , IFileFolderService fileFolderService, ILicenseService licenseService
            , ILicenseValidationService licenseValidationManager, IDohPersonalProfileService personalProfileService
            , ITransactionSplitter transactionSplitter, IValidationService validationService
            , IAppSettings appSettings, IVerificationErrorsRepository verificationErrors
            , IValidationErrorsRepository validationErrors)
        {
            _transactionFactory = transactionFactory;
            _filePattens = filePattens;
            _excelFileInfo = excelFileInfo;
            _fileFolderService = fileFolderService;
            _licenseService = licenseService;
            _licenseValidationManager = licenseValidationManager;
            _personalProfileService = personalProfileService;
            _transactionSplitter = transactionSplitter;
            _validationService = validationService;
            _appSettings = appSettings;
            VerificationErrors = verificationErrors;
            ValidationErrors = validationErrors;
        }

        /// <summary>
        /// Loads the workbook into the shared Excel manager and returns its pattern before
        /// verification. Generate calls this too but ignores the returned pattern.
        /// </summary>
        public BaseFilePattern LoadExcelFile(string excelFilePath)
        {
            if (excelFilePath.IsNullOrEmpty())
            {
                throw new SubmissionException("Missing Excel file name.");
            }

            _excelFileInfo.LoadExcelFile(excelFilePath);
            return _excelFileInfo.GetPreVerificationFilePattern(_filePattens, _appSettings, _licenseService);
        }

        public Task Generate(string excelFilePath, OrganizationType postOfficeType, SubTransactionTypeEnum subTransactionType)
        {
            // Errors and Exception are cleared before the run, so after Completed they hold only
            // this run's results.
            _postOfficeType = postOfficeType;
            _transactionType = subTransactionType;
            _excelFilePath = excelFilePath;
            _excelFileName = System.IO.Path.GetFileName(excelFilePath);

            VerificationErrors.Clear();
            ValidationErrors.Clear();
            Exception = null;

            // Loading happens before the task starts, so a missing path or an unreadable file
            // throws straight to the caller and Completed is not raised.
            LoadExcelFile(excelFilePath);

            // FromCurrentSynchronizationContext requires a current synchronization context, so
            // Generate must be called from a thread that has one, such as a UI thread.
            // GenerationEnd then runs on that thread.
            return Task.Factory
                .StartNew(GenerationStart, TaskCreationOptions.LongRunning)
                .ContinueWith(GenerationEnd, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public object GenerateTransactionFilesTable()
        {
            return TableHelper.GenerateFilesTable(TransactionsRepository.Transactions);
        }

        public object GenerateSummaryTable()
        {
            // Needs _transactionManager, which is set only when a run gets past file verification.
            return _transactionManager.GenerateSummaryTable(TransactionsRepository.Transactions);
        }

        private void GenerationStart()
        {
            _filePattens.Initialize(_appSettings);
            var excelFileWorksheets = new ExcelFileInfo(_filePattens.GetFilePattern(_transactionType));
            _excelFileInfo.VerificationFile(excelFileWorksheets, VerificationErrors);
            // Layout errors stop the run before parsing. The caller sees them in
            // VerificationErrors, with Exception still null.
            if (VerificationErrors.Errors.Count != 0)
            {
                return;
            }

            _transactionManager = _transactionFactory.GetTransactionManager(_transactionType, _excelFileInfo, ValidationErrors);
            TransactionsRepository = _transactionManager.Parse(_excelFileName, VerificationErrors, System.IO.Path.GetDirectoryName(_excelFilePath));

            if (VerificationErrors.Errors.Count != 0)
            {
                return;
            }

            // Indices are generated before the license checks and again after Split, and XML is
            // built both before and after Split. File names and content are therefore computed
            // from the repository as Split leaves it.
            TransactionsRepository.GenerateFileNameIndices();

            // A license rule violation throws here and ends the task; GenerationEnd then stores it
            // in Exception.
            _licenseValidationManager.Validate(TransactionsRepository?.Transactions);

            if (_transactionType == SubTransactionTypeEnum.DohPersonRegister)
            {
                _personalProfileService.Update(_excelFileName, TransactionsRepository);
            }

            _transactionSplitter.SetPostOfficeType(_postOfficeType);
            _validationService.GenerateXmlContent(TransactionsRepository, _postOfficeType);
            _transactionSplitter.Split(TransactionsRepository, _transactionType, ValidationErrors);

            if (TransactionsRepository != null)
            {
                TransactionsRepository.GenerateFileNameIndices();
                _validationService.GenerateXmlContent(TransactionsRepository, _postOfficeType);
            }

            _validationService.Validate(TransactionsRepository, _postOfficeType, _appSettings, ValidationErrors);
            
            // Saving follows validation, so files that have validation errors get the Incomplete
            // prefix.
            _fileFolderService.SaveTransactions(TransactionsRepository, ValidationErrors);

            if(_licenseService.IsPrirotia)
            {
                PrirotiaBacklogReportManager.SaveExcelReport(_excelFileInfo, TransactionsRepository?.Transactions, _excelFilePath);
            }
        }

        private void GenerationEnd(Task task)
        {
            // Only the first inner exception of the task's AggregateException is kept. Completed
            // fires whether the run succeeded, returned early or failed.
            if (task.IsFaulted || task.IsCanceled)
            {
                if (task.Exception != null)
                {
                    Exception = task.Exception.InnerException;
                }
            }
            Completed?.Invoke();
        }
    }
}
