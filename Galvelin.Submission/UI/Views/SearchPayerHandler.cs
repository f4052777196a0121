/*
 * Payer lookups by description text: one returns a list of matches, the strict one a single
 * InsuranceLicense.
 */
namespace Galvelin.Submission.UI.Views {
    using System.Collections.Generic;
    using Galvelin.Submission.PRIROTIA.Entities;

    public delegate IList<InsuranceLicense> SearchPayerHandler(string strPayerDescription);

    public delegate InsuranceLicense StrictSearchPayerHandler(string strPayerDescription);
}
