/*
 * Spreadsheet side of claims: writes a claims report with validation messages, or a
 * claimed-dispensed report, to a path, and parses claims from a file.
 */
namespace Galvelin.Submission.PRIROTIA.Services.Repositories.Contracts {
    using System.Collections.Generic;
    using Galvelin.Submission.PRIROTIA.Entities;

    public interface IXlsClaimsRepository {
        void SaveReport(IList<Claim> claims, IList<ValidationMessage> validationMessages, string filePath);
        void SaveClaimedDispensedReport(IList<Claim> claims, string filePath);
        IList<Claim> ParseClaims(string filePath);
    }
}
