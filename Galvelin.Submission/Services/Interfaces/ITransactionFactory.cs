/*
 * Chooses an ITransactionManager from a sub-transaction type, the loaded Excel file manager and
 * the validation errors repository.
 */
namespace Galvelin.Submission.Services.Interfaces {
    using Enums;
    using Patterns;
    using Repositories.Interfaces;

    public interface ITransactionFactory {
        ITransactionManager GetTransactionManager(SubTransactionTypeEnum subTransactionType, IExcelFileManager excelFileInfo,
                IValidationErrorsRepository errors);
    }
}
