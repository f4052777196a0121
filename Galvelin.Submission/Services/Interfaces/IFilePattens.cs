/*
 * Gives the file pattern for a sub-transaction type, exposes KsaEs directly, and lists the
 * patterns to try before verification from settings and license. Initialize receives the app
 * settings.
 */
namespace Galvelin.Submission.Services.Interfaces {
    using System.Collections.Generic;
    using AppSettings;
    using Enums;
    using Patterns;

    public interface IFilePattens {
        BaseFilePattern KsaEs { get; }

        BaseFilePattern GetFilePattern(SubTransactionTypeEnum transactionType);

        IList<BaseFilePattern> GetPreVerificationPatterns(IAppSettings appSettings, ILicenseService licenseService);

        void Initialize(IAppSettings appSettings);
    }
}
