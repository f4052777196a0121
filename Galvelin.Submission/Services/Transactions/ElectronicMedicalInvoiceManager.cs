/*
 * Gathers electronic medical invoice contact details per claim while rows are processed, then
 * attaches them to the matching claim object. Add validates the details and stores an entry in a
 * private list keyed by claim id. Get looks that id up and copies the details onto the root
 * object, so Add must run for a claim before Get can find it.
 */
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Entities;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Galvelin.Submission.Services.Transactions
{
    public class ElectronicMedicalInvoiceManager : IElectronicMedicalInvoiceManager
    {
        private readonly List<Connect.Entities.ElectronicMedicalInvoice> _electronicMedicalInvoice = new List<Connect.Entities.ElectronicMedicalInvoice>();

        public void Add(WorksheetInfo worksheet, string name, string email, string mobile, string vatTrn, DohRootObject rootObject, string excelFileName, IValidationErrorsRepository errors)
        {
            // Claims with a resubmission, or with no email, are skipped without an error. A bad
            // email records error 507, and a valid email without a VatTrn records 508; in both
            // cases nothing is stored.
            if (!rootObject.HasResubmission() && !email.IsNullOrEmpty())
            {
                if (!TransactionHelper.CheckEmailAddress(email))
                {
                    errors.AddPatientEmail507(excelFileName, rootObject.Id.Value, worksheet.OriginalName, Resources.TransactionElements.HaadClaimRes.Email, email);

                    return;
                }
                else if (vatTrn.IsNullOrEmpty())
                {
                    errors.AddPatientEmailWithoutVatTrn508(excelFileName);

                    return;
                }
                else
                {
                    var electronicMedicalInvoice = new Connect.Entities.ElectronicMedicalInvoice() { ClaimId = rootObject.Id.Value, PatientName = name, Email = email, Mobile = mobile, VatTrn = vatTrn };
                    _electronicMedicalInvoice.Add(electronicMedicalInvoice);
                }
            }
        }

        public void Get(DohRootObject rootObject)
        {
            // FirstOrDefault takes the earliest stored entry for a claim id, so any later
            // duplicate is ignored, and a claim with no entry is left unchanged.
            var electronicMedicalInvoice = _electronicMedicalInvoice.FirstOrDefault(x => x.ClaimId == rootObject.Id.Value);

            if (electronicMedicalInvoice != null)
            {
                rootObject.AddElectronicMedicalInvoice(electronicMedicalInvoice.PatientName, electronicMedicalInvoice.Email, electronicMedicalInvoice.Mobile, electronicMedicalInvoice.VatTrn);
            }
        }
    }
}
