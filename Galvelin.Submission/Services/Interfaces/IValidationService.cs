/*
 * Generates XML content for an organization's transactions, and validates them with settings,
 * recording problems in the validation errors repository.
 */
namespace Galvelin.Submission.Services.Interfaces {
    using AppSettings;
    using Enums;
    using Repositories.Interfaces;

    public interface IValidationService {
        void GenerateXmlContent(ITransactionsRepository transactionsRepository, OrganizationType postOfficeType);
        void Validate(ITransactionsRepository transactionsRepository, OrganizationType postOfficeType,
                IAppSettings appSettings, IValidationErrorsRepository errors);
    }
}
