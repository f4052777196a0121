/*
 * Defines the fixed spreadsheet layout FilePattens returns for OBTATIA claim submission. For each
 * sheet it lists the expected name, the accepted alternative names, and columns with their
 * mandatory, indexed and pre-verification flags. The constructor sets the organization and
 * transaction type, assigns the four worksheets, and finally calls Init so every alternative name
 * also exists in optimized form. Columns that do not set IsMandatory keep ColumnInfo's default,
 * while those set to false may be absent. Weight is the only column in this layout marked
 * IsPreVerification.
 */
using System;
using System.Collections.Generic;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;

namespace Galvelin.Submission.Services.Patterns.Special_Patterns
{
    
    /// <summary>
    /// Claim submission layout for OBTATIA, made of claim, diagnosis, activity and observation sheets,
    /// all linked by the claim ID column.
    /// </summary>
    public class ObtatiaCsFilePattern : BaseFilePattern
    {
        /// <summary>
        /// All setup happens here, so each instance owns its own worksheet and column objects.
        /// FilePattens creates one instance and shares it with every caller, so edits to these
        /// objects affect all users of that FilePattens.
        /// </summary>
        public ObtatiaCsFilePattern()
        {
            // These two values match the ObtatiaClaimSubmission case in
            // FilePattens.GetFilePattern, which is the key that returns this layout.
            PostOfficeType = OrganizationType.Obtatia;
            TransactionType = SubTransactionTypeEnum.ObtatiaClaimSubmission;
          
            // Sheet order is Claims, Diagnoses, Activities, Observations. Every sheet starts with
            // the claim ID column, also accepted as "ID". Only Observations sets IsMandatory to
            // false at sheet level; the other three keep WorksheetInfo's default. The patient
            // instruction, comment and attachment columns appear on both Claims and Activities
            // with differing alternatives, for example "PatientInstruction" on Claims and "Patient
            // Instruction" on Activities. Each sheet lists only its own spelling.
            Worksheets = new List<WorksheetInfo>
                        {
                         new WorksheetInfo
                         {
                             Name = WorksheetResources.Claims,
                             AlternativeNames = new List<string>
                             {
                                 "Claim",
                                 "Encounters",
                                 "Encounter"
                             },
                             Columns = new List<ColumnInfo>
                             {
                                 new ColumnInfo { Name = HeaderResources.SenderId, AlternativeNames = new List<string> { "Sender" } },
                                 new ColumnInfo { Name = HeaderResources.ReceiverId, AlternativeNames = new List<string> { "Receiver" } },
                                 new ColumnInfo { Name = HaadClaimRes.ClaimId, AlternativeNames = new List<string> { "ID" } },
                                 new ColumnInfo { Name = HaadClaimRes.IdPayer, IsMandatory = false },
                                 new ColumnInfo { Name = HaadClaimRes.MemberId,IsMandatory = false },
                                 new ColumnInfo { Name = HaadClaimRes.PayerId },
                                 new ColumnInfo { Name = HaadClaimRes.ProviderId },
                                 new ColumnInfo { Name = ObtatiaClaimRes.Weight, AlternativeNames = new List<string> { "Patient Weight" }, IsPreVerification = true, IsMandatory = false },
                                 new ColumnInfo { Name = HaadClaimRes.EmiratesIdNumber,AlternativeNames = new List<string> { "Emirates ID" } },
                                 new ColumnInfo { Name = HaadClaimRes.Gross,IsMandatory = false },
                                 new ColumnInfo { Name = HaadClaimRes.Vat,AlternativeNames = new List<string> { "Claim VAT" },IsMandatory = false },
                                 new ColumnInfo { Name = HaadObservationRes.PatientInstructions, AlternativeNames = new List<string> { "PatientInstruction" },IsMandatory = false },
                                 new ColumnInfo { Name = HaadObservationRes.Comments,AlternativeNames = new List<string> { "Comment" },IsMandatory = false },
                                 new ColumnInfo { Name = HaadObservationRes.Attachment, AlternativeNames = new List<string> { "Attachment File" }, IsIndexed = true,IsMandatory = false },
                                 new ColumnInfo { Name = HaadEncounterRes.FacilityId },
                                 new ColumnInfo { Name = HaadEncounterRes.Type, AlternativeNames = new List<string> { "Type" } },
                                 new ColumnInfo { Name = HaadEncounterRes.PatientId, AlternativeNames = new List<string> { "MRN" } },
                                 new ColumnInfo { Name = HaadEncounterRes.EligibilityIdPayer, AlternativeNames = new List<String> { "Eligibility ID", "Eligibility" },IsMandatory = false },
                                 new ColumnInfo { Name = HaadEncounterRes.Start, AlternativeNames = new List<string> { "Start" } },
                                 new ColumnInfo { Name = HaadEncounterRes.End, AlternativeNames = new List<string> { "End" }, IsMandatory = false },
                                 new ColumnInfo { Name = HaadEncounterRes.StartType, AlternativeNames = new List<string> { "Start Type" }, IsMandatory = false },
                                 new ColumnInfo { Name = HaadEncounterRes.EndType, AlternativeNames = new List<string> { "End Type" }, IsMandatory = false },
                                 new ColumnInfo { Name = HaadEncounterRes.TransferSource, AlternativeNames = new List<string> { "Transfer From" }, IsMandatory = false },
                                 new ColumnInfo { Name = HaadEncounterRes.TransferDestination, AlternativeNames = new List<string> { "Transfer To" }, IsMandatory = false },
                                 new ColumnInfo { Name = HaadResubmissionRes.Type, IsMandatory = false },
                                 new ColumnInfo { Name = HaadResubmissionRes.Comment, AlternativeNames = new List<string> { "Resubmission\u00A0Comments" }, IsMandatory = false },
                                 new ColumnInfo { Name = HaadResubmissionRes.Attachment, AlternativeNames = new List<string> { "Resubmission\u00A0Attachment File" }, IsMandatory = false },
                                 new ColumnInfo { Name = HaadContractRes.PackageName, AlternativeNames = new List<string> { "Contract Package Name" }, IsMandatory = false }
                            }
                         },
                         new WorksheetInfo
                         {
                            Name = WorksheetResources.Diagnoses,
                            AlternativeNames = new List<string>
                            {
                                "Diagnosis"
                            },
                            Columns = new List<ColumnInfo>
                            {
                                new ColumnInfo { Name = HaadClaimRes.ClaimId, AlternativeNames = new List<string> { "ID" } },
                                new ColumnInfo { Name = HaadDiagnosisRes.Type },
                                new ColumnInfo { Name = HaadDiagnosisRes.Code }, 
                                new ColumnInfo { Name = HaadDiagnosisRes.DxInfoType,IsIndexed = true,IsMandatory = false },
                                new ColumnInfo { Name = HaadDiagnosisRes.DxInfoCode,IsIndexed = true,IsMandatory = false },
                            }
                         },
                         new WorksheetInfo
                         {
                            Name = WorksheetResources.Activities,
                            AlternativeNames = new List<string>
                            {
                                "Activity",
                            },
                            Columns = new List<ColumnInfo>
                            {
                                new ColumnInfo { Name = HaadClaimRes.ClaimId, AlternativeNames = new List<string> { "ID" } },
                                new ColumnInfo { Name = HaadActivityRes.ActivityId },
                                new ColumnInfo { Name = HaadActivityRes.Start },
                                new ColumnInfo { Name = HaadActivityRes.Type },
                                new ColumnInfo { Name = HaadActivityRes.Code },
                                new ColumnInfo { Name = HaadActivityRes.Quantity },
                                new ColumnInfo { Name = HaadActivityRes.Net },
                                new ColumnInfo { Name = HaadActivityRes.PatientShare },
                                new ColumnInfo { Name = HaadActivityRes.OrderingClinician, IsMandatory = false },
                                new ColumnInfo { Name = HaadActivityRes.Clinician },
                                new ColumnInfo { Name = HaadActivityRes.PriorAuthorizationId, IsMandatory = false },
                                new ColumnInfo { Name = HaadActivityRes.Vat, AlternativeNames = new List<string> { "Activity VAT" }, IsMandatory = false },
                                new ColumnInfo { Name = HaadActivityRes.VatPercent, AlternativeNames = new List<string> { "Activity VAT Percent" },IsMandatory = false},
                                new ColumnInfo { Name = HaadObservationRes.PatientInstructions, AlternativeNames = new List<string> { "Patient Instruction" }, IsMandatory = false },
                                new ColumnInfo { Name = HaadObservationRes.Comments, AlternativeNames = new List<string> { "Comment" }, IsMandatory = false },
                                new ColumnInfo { Name = HaadObservationRes.Attachment, AlternativeNames = new List<string> { "Attachment File" }, IsIndexed = true,IsMandatory = false },
                                new ColumnInfo { Name = HaadActivityRes.ToothNumbers, IsMandatory = false },
                            }
                         },
                         new WorksheetInfo
                         {
                            Name = WorksheetResources.Observations,
                            AlternativeNames = new List<string>
                            {
                                "Observation"
                            },
                            IsMandatory = false,
                            Columns = new List<ColumnInfo>
                            {
                                new ColumnInfo { Name = HaadClaimRes.ClaimId, AlternativeNames = new List<string> { "ID" } },
                                new ColumnInfo { Name = HaadActivityRes.ActivityId },
                                new ColumnInfo { Name = ObservationRes.Type, IsIndexed = true },
                                new ColumnInfo { Name = ObservationRes.Code, IsIndexed = true },
                                new ColumnInfo { Name = ObservationRes.Value, IsIndexed = true,IsMandatory = false },
                                new ColumnInfo { Name = ObservationRes.ValueType, IsIndexed = true,IsMandatory = false },
                            }
                         }
                        };
        // Must stay last, because Init reads Worksheets: a sheet or column added after this call
        // would lack optimized alternative names. For example, Claims gets three optimized names
        // from its three alternatives and the eligibility column gets two. PayerId has no
        // alternatives, so it is skipped and keeps its default.
        Init();
        }
    }
}
