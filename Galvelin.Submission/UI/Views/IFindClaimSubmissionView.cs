/*
 * Claim search screen. Its async events pass search criteria, file paths or nothing. The payer
 * lookups pass description text and return results at once. Claims, total count and status options
 * come back through set-only properties. ExportToExcel reuses the delegate from the
 * dispensed-claimed report view.
 */
namespace Galvelin.Submission.UI.Views {
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Connect;
    using Galvelin.Submission.PRIROTIA.Entities;

    public interface IFindClaimSubmissionView {
        event SearchClaimsVoidHandler SearchClaims;
        event ExportToExcelVoidHandler ExportToExcel;
        event ImportFromExcelVoidHandler ImportFromExcel;
        event SubmissionVoidHandler Initialize;
        event SearchPayerHandler SearchPayer;
        event StrictSearchPayerHandler StrictSearchPayer;
        InsuranceLicense Payer { get; }

        IList<Claim> Claims { set; }

        int ClaimsTotalCount { set; }

        IList<SearchOption> Statuses { set; }

        void ShowValidationReport(IList<UploadValidationErrorMessage> result);

        void ShowSuccessfulMessage(string message);

        void ShowErrorMessage(string message);
    }

    public delegate Task SearchClaimsVoidHandler(ClaimSearchCriteria searchCriteria);

    public delegate Task ImportFromExcelVoidHandler(string filePath);
}
