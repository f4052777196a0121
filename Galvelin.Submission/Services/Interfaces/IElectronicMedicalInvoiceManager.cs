/*
 * Add puts worksheet, name, email, mobile and VAT data into a DohRootObject and reports into
 * validation errors. Get takes the same root object.
 */
namespace Galvelin.Submission.Services.Interfaces {
    using Connect;
    using Entities.Excel;
    using Repositories.Interfaces;

    public interface IElectronicMedicalInvoiceManager {
        void Add(WorksheetInfo worksheet, string name, string email, string mobile,
                string vatTrn, DohRootObject rootObject, string excelFileName, IValidationErrorsRepository errors);
        void Get(DohRootObject rootObject);
    }
}
