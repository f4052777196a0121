/*
 * Validates post office transactions and exposes an upload-button enable flag and its
 * ILicenseService.
 */
using System.Collections.Generic;
using Galvelin.Connect.Transactions;

namespace Galvelin.Submission.Services.Interfaces {
    public interface ILicenseValidationService {
        void Validate(IList<PostOfficeTransaction> transactions);
        bool IsEnableUploadButton { get; }
        ILicenseService LicenseService { get; }
    }
}
