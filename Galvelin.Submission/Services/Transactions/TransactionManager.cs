/*
 * Base for the per-type transaction managers: it holds the file manager, errors repository and
 * settings service for subclasses, and its Parse and GenerateSummaryTable return null unless a
 * subclass overrides them.
 */
using System.Collections.Generic;
using Galvelin.Connect.Transactions;
using Galvelin.Submission.Exceptions;
using Galvelin.Submission.Repositories;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission.Services.Transactions
{
    public class TransactionManager : ITransactionManager
    {
        protected IExcelFileManager FileInfo { get; }

        protected ISettingsService SettingsService { get; }

        protected IValidationErrorsRepository Errors { get; }

        public TransactionManager(IExcelFileManager excelFileInfo, IValidationErrorsRepository errors, ISettingsService settingsService = null)
        {
            FileInfo = excelFileInfo;
            Errors = errors;
            // When no settings service is supplied, a new SettingsService is created, so
            // SettingsService is never null for subclasses.
            SettingsService = settingsService ?? new SettingsService();
        }

        public virtual ITransactionsRepository Parse(string excelFileName, IVerificationErrorsRepository verificationErrors, string parentDir = null)
        {
            return null;
        }

        public virtual object GenerateSummaryTable(IList<PostOfficeTransaction> transactions)
        {
            return null;
        }
    }
}
