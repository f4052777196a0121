/*
 * SetPostOfficeType sets the organization apart from Split, which takes the repository,
 * sub-transaction type and errors. GetMaxXmlFileSize returns an int limit.
 */
namespace Galvelin.Submission.Services.Interfaces {
    using Enums;
    using Repositories.Interfaces;

    public interface ITransactionSplitter {
        void SetPostOfficeType(OrganizationType postOfficeType);
        void Split(ITransactionsRepository transactionsRepository, SubTransactionTypeEnum transactionType,IValidationErrorsRepository errors);
        int GetMaxXmlFileSize();
    }
}
