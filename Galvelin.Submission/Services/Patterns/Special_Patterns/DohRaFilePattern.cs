/*
 * Describes the two-sheet layout for Doh remittance advice: a claims sheet and an activities
 * sheet, both with a ClaimId column that also lists "Id" as an alternative header. The constructor
 * sets the post-office type and the sub-transaction type, builds both sheets with their
 * alternative sheet and header names, and then calls Init. Payment-side fields such as
 * PaymentReference, DateSettlement, PaymentAmount and DenialCode are flagged for pre-verification.
 */
using Galvelin.Submission.Enums;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;

namespace Galvelin.Submission.Services.Patterns.Special_Patterns
{
    /// <summary>
    /// Has no fields of its own; everything it carries is set on base-class members in the
    /// constructor.
    /// </summary>
    public class DohRaFilePattern : BaseFilePattern
    {
        #region Constructors

        /// <summary>
        /// On the claims sheet ProviderId, DateSettlement and FacilityId are marked not mandatory.
        /// On the activities sheet the first seven columns, ClaimId through Net, and PaymentAmount
        /// leave IsMandatory unset. DenialCode and DateSettlement are both flagged for
        /// pre-verification and also marked optional.
        /// </summary>
        public DohRaFilePattern()
        {
            //Mandatory fields

            PostOfficeType = OrganizationType.Doh;

            // This shares the Doh post-office type with the Prirotia claim pattern and differs
            // from it only in this transaction value.
            TransactionType = SubTransactionTypeEnum.DohRemittanceAdvice;

            // Unlike the single flat Prirotia sheet, remittance data is split into claim rows and
            // activity rows, with ClaimId present on both sheets.
            Worksheets = new System.Collections.Generic.List<WorksheetInfo>()
            {
                new WorksheetInfo
                {

                    // The claims sheet has three alternative sheet names and the activities sheet
                    // has one. Column alternatives are given only for SenderId, ReceiverId and
                    // ClaimId.
                    Name = WorksheetResources.Claims,

                    AlternativeNames = new System.Collections.Generic.List<string> {"Claim", "Encounters", "Encounter" },

                    Columns = new System.Collections.Generic.List<ColumnInfo>()
                    {
                        new ColumnInfo{ Name = HeaderResources.SenderId, AlternativeNames = new System.Collections.Generic.List<string> { "Sender" }},

                        new ColumnInfo{ Name = HeaderResources.ReceiverId, AlternativeNames = new System.Collections.Generic.List<string> { "Receiver" }},

                        new ColumnInfo{ Name = HaadClaimRes.ClaimId, AlternativeNames = new System.Collections.Generic.List<string> { "Id" }},

                        new ColumnInfo{ Name = HaadClaimRes.IdPayer, IsPreVerification = true },

                        new ColumnInfo{ Name = HaadClaimRes.ProviderId, IsMandatory = false },

                        new ColumnInfo{ Name = HaadClaimRes.PaymentReference, IsPreVerification = true},

                        new ColumnInfo{ Name = HaadClaimRes.DateSettlement, IsPreVerification = true, IsMandatory = false },

                        new ColumnInfo{ Name = HaadEncounterRes.FacilityId, IsMandatory = false }
                    }
                },

                new WorksheetInfo
                {
                    Name = WorksheetResources.Activities,

                    AlternativeNames = new System.Collections.Generic.List<string> {"Activity" },

                    Columns = new System.Collections.Generic.List<ColumnInfo>()
                    {
                        new ColumnInfo{ Name = HaadClaimRes.ClaimId, AlternativeNames = new System.Collections.Generic.List<string> { "Id" }},

                        new ColumnInfo{ Name = HaadActivityRes.ActivityId },

                        new ColumnInfo{ Name = HaadActivityRes.Start },

                        new ColumnInfo{ Name = HaadActivityRes.Type },

                        new ColumnInfo{ Name = HaadActivityRes.Code },

                        new ColumnInfo{ Name = HaadActivityRes.Quantity },

                        new ColumnInfo{ Name = HaadActivityRes.Net},

                        new ColumnInfo{ Name = HaadActivityRes.List, IsMandatory = false },

                        new ColumnInfo{ Name = HaadActivityRes.OrderingClinician, IsMandatory = false },

                        new ColumnInfo{ Name = HaadActivityRes.Clinician, IsMandatory = false },

                        new ColumnInfo{ Name = HaadActivityRes.PriorAuthorizationId, IsMandatory = false },

                        new ColumnInfo{ Name = HaadActivityRes.Gross, IsMandatory = false },

                        new ColumnInfo{ Name = HaadActivityRes.PatientShare, IsMandatory = false },

                        new ColumnInfo{ Name = HaadActivityRes.PaymentAmount, IsPreVerification = true },

                        new ColumnInfo{ Name = HaadActivityRes.DenialCode, IsPreVerification = true,  IsMandatory = false },


                    }
                }
            };

            // Init runs only after both worksheets and the two type values have been assigned.
            Init();
            Init();
        }
        #endregion
    }
}
