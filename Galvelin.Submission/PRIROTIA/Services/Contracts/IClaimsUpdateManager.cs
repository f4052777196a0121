/*
 * Imports parsed claims, given alongside the matching claims already read from the database.
 */
namespace Galvelin.Submission.PRIROTIA.Services.Contracts {
    using System.Collections.Generic;
    using Galvelin.Submission.PRIROTIA.Entities;

    public interface IClaimsUpdateManager {
        void ImportClaims(IList<Claim> claims, IList<Claim> claimsFromDatabase);
    }
}
