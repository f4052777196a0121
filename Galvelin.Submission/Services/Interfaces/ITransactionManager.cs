/*
 * Parses an Excel file into an ITransactionsRepository, with verification errors passed in and an
 * optional parent directory, and builds a summary table object.
 */
namespace Galvelin.Submission.Services.Interfaces {
    using System.Collections.Generic;
    using Connect.Transactions;
    using Repositories.Interfaces;

    public interface ITransactionManager {
        ITransactionsRepository Parse(string excelFileName, IVerificationErrorsRepository verificationErrors, string parentDir = null);
        object GenerateSummaryTable(IList<PostOfficeTransaction> transactions);
    }
}
