/*
 * Checks parsed claims against their database counterparts and returns the problems as upload
 * validation error messages.
 */
namespace Galvelin.Submission.PRIROTIA.Services.Contracts {
    using System.Collections.Generic;
    using Galvelin.Connect;
    using Galvelin.Submission.PRIROTIA.Entities;

    public interface IClaimValidationService {
        IList<UploadValidationErrorMessage> ValidateClaims(IList<Claim> claims, IList<Claim> databaseClaims);
    }
}
