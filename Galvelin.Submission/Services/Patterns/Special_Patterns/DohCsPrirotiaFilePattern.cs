/*
 * Declares one fixed, single-sheet layout for the base pattern class to work from. The constructor
 * sets the post-office type and the sub-transaction type, then builds one worksheet with its
 * column list and calls Init. Column flags set how each field is treated: ClaimId is the only
 * column marked not mandatory, four columns are flagged for pre-verification, and one is indexed.
 */
using Galvelin.Submission.Enums;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;

namespace Galvelin.Submission.Services.Patterns.Special_Patterns
{
    /// <summary>
    /// Column layout for Doh claim submissions of the Prirotia kind, read from one flat worksheet of
    /// generated claims rather than separate claim and activity sheets.
    /// </summary>
    public class DohCsPrirotiaFilePattern : BaseFilePattern
    {
        #region Constructors

        /// <summary>
        /// Every setting is made in the constructor and nothing is read from a workbook here, so
        /// each new instance carries the same layout.
        /// </summary>
        public DohCsPrirotiaFilePattern()
        {
            //Mandatory fields

            PostOfficeType = OrganizationType.Doh;

            // This value sets the pattern apart from DohRaFilePattern, which has the same Doh
            // post-office type but a remittance-advice transaction type.
            TransactionType = SubTransactionTypeEnum.DohClaimSubmissionPrirotia;

            // Only one worksheet is listed, so claim-level fields (sender, payer, encounter,
            // diagnoses) and activity-level fields (quantity, amounts, clinicians) are all columns
            // of the same sheet.
            Worksheets = new System.Collections.Generic.List<WorksheetInfo>()
            {
                new WorksheetInfo
                {

                    // PrescriptionNo, FillCounter, StartDateAndTime and PatientFileNo carry
                    // IsPreVerification, and SecondaryDiagnosisCode is the only column marked
                    // IsIndexed.
                    Name = WorksheetResources.GeneratedClaims,

                    Columns = new System.Collections.Generic.List<ColumnInfo>()
                    {
                        new ColumnInfo{ Name = HeaderResources.SenderId},

                        new ColumnInfo{ Name = HeaderResources.ReceiverId},

                        new ColumnInfo{ Name = HaadClaimRes.ClaimId , IsMandatory = false},

                        new ColumnInfo{ Name = PrirotiaResources.PrescriptionNo, IsPreVerification = true},

                        new ColumnInfo{ Name = PrirotiaResources.FillCounter, IsPreVerification = true },

                        new ColumnInfo{ Name = HaadClaimRes.PayerId},

                        new ColumnInfo{ Name = HaadClaimRes.ProviderId},

                        new ColumnInfo{ Name = PrirotiaResources.StartDateAndTime, IsPreVerification = true},

                        new ColumnInfo{ Name = PrirotiaResources.PatientFileNo, IsPreVerification = true },

                        new ColumnInfo{ Name = HaadClaimRes.MemberId},

                        new ColumnInfo{ Name = PrirotiaResources.EmiratesID},

                        new ColumnInfo{ Name = PrirotiaResources.EncounterType},

                        new ColumnInfo{ Name = PrirotiaResources.EncounterStartType},

                        new ColumnInfo{ Name = PrirotiaResources.PrincipalDiagnosisCode},

                        new ColumnInfo{ Name = PrirotiaResources.SecondaryDiagnosisCode, IsIndexed = true},

                        new ColumnInfo{ Name = PrirotiaResources.ActivityType},

                        new ColumnInfo{ Name = PrirotiaResources.ActivityCode},

                        new ColumnInfo{ Name = HaadActivityRes.Quantity},

                        new ColumnInfo{ Name = HaadActivityRes.Gross},

                        new ColumnInfo{ Name = HaadActivityRes.PatientShare},

                        new ColumnInfo{ Name = HaadActivityRes.Net},

                        new ColumnInfo{ Name = HaadActivityRes.OrderingClinician},

                        new ColumnInfo{ Name = HaadActivityRes.Clinician},

                        new ColumnInfo{ Name = PrirotiaResources.PriorAuthorizationNo},

                        new ColumnInfo{ Name = PrirotiaResources.LawsonNo}
                    }
                }
            };

            // Init is called last, after PostOfficeType, TransactionType and Worksheets are all
            // assigned, so any work it does on them sees the complete layout.
            Init();
        }
        #endregion
    }
}
