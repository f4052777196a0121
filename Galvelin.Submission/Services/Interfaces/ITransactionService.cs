/*
 * Drives one generation run. LoadExcelFile returns the recognized BaseFilePattern, and Generate is
 * awaited for an organization and sub-transaction type. Results are then read through the
 * repositories, the count and the two table builders. Completed is an event and Exception a
 * property that report the outcome.
 */
namespace Galvelin.Submission.Services.Interfaces {
    using System;
    using System.Threading.Tasks;
    using Enums;
    using Patterns;
    using Repositories.Interfaces;
    using UI.Views;

    public interface ITransactionService {
        IVerificationErrorsRepository VerificationErrors { get; }
        IValidationErrorsRepository ValidationErrors { get; } 
        
        int TransactionsCount { get; }
        
        ITransactionsRepository TransactionsRepository { get; }

        event SubmissionVoidHandler Completed;
        Exception Exception { get; }
        
        BaseFilePattern LoadExcelFile(string excelFileName);
        Task Generate(string excelFilePath, OrganizationType postOfficeType, SubTransactionTypeEnum subTransactionType);
        object GenerateTransactionFilesTable();
        object GenerateSummaryTable();
    }
}
