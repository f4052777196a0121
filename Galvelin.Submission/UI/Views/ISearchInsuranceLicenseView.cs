/*
 * Insurance license search dialog. SearchInsuranceLicense carries the search text, and results
 * arrive through the set-only list. SelectInsuranceLicense passes nothing, so handlers read
 * SelectedLicense.
 */
namespace Galvelin.Submission.UI.Views {
    using System.Collections.Generic;
    using Galvelin.Submission.PRIROTIA.Entities;

    public interface ISearchInsuranceLicenseView {
        event SearchInsuranceLicenseHandler SearchInsuranceLicense;
        event SubmissionVoidHandler SelectInsuranceLicense;

        IList<InsuranceLicense> InsuranceLicenses { set; }

        InsuranceLicense SelectedLicense { get; }
    }

    public delegate void SearchInsuranceLicenseHandler(string searchString);
}
