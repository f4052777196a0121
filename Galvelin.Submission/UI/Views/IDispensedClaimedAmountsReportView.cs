/*
 * Report view: GenerateReport passes search criteria and a file path and returns a Task, and the
 * view shows success or error messages.
 */
namespace Galvelin.Submission.UI.Views {
    using System.Threading.Tasks;
    using Galvelin.Submission.PRIROTIA.Entities;

    public interface IDispensedClaimedAmountsReportView {
        event ExportToExcelVoidHandler GenerateReport;

        void ShowSuccessfulMessage(string message);

        void ShowErrorMessage(string message);
    }

    public delegate Task ExportToExcelVoidHandler(ClaimSearchCriteria searchCriteria, string filePath);
}
