/*
 * Describes the workbook layout for Ksa encounter submissions as three worksheets: Encounters,
 * Diagnoses and Activities. Diagnoses and Activities are set IsMandatory = false, while Encounters
 * leaves that flag unset. EncounterId from KsaEncounterRes is the only column that all three
 * sheets reference through the same resource entry, and it is the first column of both secondary
 * sheets. The constructor sets the post-office type and the transaction type, builds the sheets,
 * then calls Init. No column here uses IsPreVerification, IsIndexed or AlternativeNames.
 */
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;

namespace Galvelin.Submission.Services.Patterns.Special_Patterns
{
    /// <summary>
    /// Has no fields of its own; the layout lives entirely in the base-class members assigned by
    /// the constructor.
    /// </summary>
    public class KsaEsFilePattern : BaseFilePattern
    {
        #region Constructors

        /// <summary>
        /// All values are fixed at construction, so every instance describes the same three sheets,
        /// and nothing depends on the workbook being read.
        /// </summary>
        public KsaEsFilePattern()
        {
            //Mandatory fields

            PostOfficeType = OrganizationType.Ksa;

            // This pairs with OrganizationType.Ksa, whereas the Doh patterns use the Doh
            // post-office type with their own sub-transaction values.
            TransactionType = SubTransactionTypeEnum.KsaEncounterSubmission;

            // Sheet order is Encounters, Diagnoses, Activities. The two secondary sheets use their
            // own resource classes for Type and Code (KsaDiagnosisRes, KsaActivityRes), so those
            // headers are separate entries from the encounter-level Type. Diagnoses has four
            // columns, and only ConditionOnsetFlag is optional. Activities has six columns, and
            // only Quantity and OrderingClinicianCode are optional.
            Worksheets = new System.Collections.Generic.List<WorksheetInfo>()
            {
                new WorksheetInfo
                {

                    // Of the 41 encounter columns, 18 leave IsMandatory unset: SenderId through
                    // ResidenceCountry, MaritalStatus, MobileNumber, Type, Start and End. The
                    // other 23 are marked optional, including all triage, emergency, admission,
                    // discharge and grouping fields such as Mdc, Pccl and CodeSetEdition.
                    Name =  WorksheetResources.Encounters,

                    Columns = new System.Collections.Generic.List<ColumnInfo>()
                    {
                        new ColumnInfo{ Name = HeaderResources.SenderId},

                        new ColumnInfo{ Name = HeaderResources.ReceiverId},

                        new ColumnInfo{ Name = KsaEncounterRes.EncounterId},

                        new ColumnInfo{ Name = KsaEncounterRes.ProviderCode},

                        new ColumnInfo{ Name = KsaEncounterRes.ProviderType},

                        new ColumnInfo{ Name = KsaEncounterRes.NationalId},

                        new ColumnInfo{ Name = KsaEncounterRes.PatientId},

                        new ColumnInfo{ Name = KsaEncounterRes.PatientPrimaryEligibility},

                        new ColumnInfo{ Name = KsaEncounterRes.BirthDate},

                        new ColumnInfo{ Name = KsaEncounterRes.BirthCountry},

                        new ColumnInfo{ Name = KsaEncounterRes.Gender},

                        new ColumnInfo{ Name = KsaEncounterRes.Nationality},

                        new ColumnInfo{ Name= KsaEncounterRes.ResidenceCountry},

                        new ColumnInfo{ Name = KsaEncounterRes.ResidenceCity, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.Religion, IsMandatory = false },

                        new ColumnInfo{ Name = KsaEncounterRes.PilgrimType, IsMandatory = false },

                        new ColumnInfo{ Name = KsaEncounterRes.MaritalStatus },

                        new ColumnInfo{ Name = KsaEncounterRes.Occupation, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.MobileNumber},

                        new ColumnInfo{ Name = KsaEncounterRes.Type},

                        new ColumnInfo{ Name = KsaEncounterRes.AdmissionType, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.ServiceEventType, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.EmergencyArrivalCode, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.EmergencyServiceStart, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.EmergencyWaitingTime, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.CareType, IsMandatory = false},

                        new ColumnInfo{Name = KsaEncounterRes.Start},

                        new ColumnInfo{Name = KsaEncounterRes.End},

                        new ColumnInfo{ Name = KsaEncounterRes.TriageDate, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.TriageCategory, IsMandatory = false },

                        new ColumnInfo{ Name = KsaEncounterRes.AdmissionSpecialty, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.AdmissionWeight, IsMandatory = false },

                        new ColumnInfo { Name = KsaEncounterRes.IntendedLos, IsMandatory = false  },

                        new ColumnInfo{ Name = KsaEncounterRes.LeaveDuration, IsMandatory = false },

                        new ColumnInfo{ Name = KsaEncounterRes.DischargeMode, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.EmergencyDispositionCode, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.DischargeSpecialty, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.EmergencyMajorDiagnosticBlock, IsMandatory = false},

                        new ColumnInfo{ Name = KsaEncounterRes.Mdc, IsMandatory = false },

                        new ColumnInfo{ Name = KsaEncounterRes.Pccl, IsMandatory = false },

                        new ColumnInfo{ Name = KsaEncounterRes.CodeSetEdition, IsMandatory = false }

                    }
                },

                new WorksheetInfo
                {

                    Name =  WorksheetResources.Diagnoses,

                    IsMandatory = false,

                    Columns = new System.Collections.Generic.List<ColumnInfo>()
                    {
                        new ColumnInfo{ Name = KsaEncounterRes.EncounterId },

                        new ColumnInfo{ Name = KsaDiagnosisRes.Type },

                        new ColumnInfo{ Name = KsaDiagnosisRes.Code },

                        new ColumnInfo{ Name = KsaDiagnosisRes.ConditionOnsetFlag, IsMandatory =false },
                    }
                },


                 new WorksheetInfo
                {

                    Name =  WorksheetResources.Activities,

                    IsMandatory = false,

                    Columns = new System.Collections.Generic.List<ColumnInfo>()
                    {
                        new ColumnInfo{ Name = KsaEncounterRes.EncounterId },

                        new ColumnInfo{ Name = KsaActivityRes.ActivityId },

                        new ColumnInfo{ Name = KsaActivityRes.Type},

                        new ColumnInfo{Name = KsaActivityRes.Code},

                        new ColumnInfo{ Name = KsaActivityRes.Quantity, IsMandatory =false },

                        new ColumnInfo{ Name = KsaActivityRes.OrderingClinicianCode, IsMandatory =false },

                    }
                }
            };

            // Init is called only after the type values and all three worksheets are in place.
            Init();
        }
        #endregion
    }
}
