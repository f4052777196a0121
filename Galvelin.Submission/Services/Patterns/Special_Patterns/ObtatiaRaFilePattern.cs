/*
 * Configures the remittance advice layout for the Obtatia post office entirely in the constructor.
 * The constructor sets the post office and transaction type first, then defines the two
 * worksheets, and finally calls the inherited Init.
 */
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;
using System;
using System.Collections.Generic;

namespace Galvelin.Submission.Services.Patterns.Special_Patterns
{
    /// <summary>
    /// Spreadsheet layout for remittance advice files sent through the Obtatia post office, read as a
    /// Claims sheet and an Activities sheet that share the claim ID.
    /// </summary>
    public class ObtatiaRaFilePattern : BaseFilePattern
    {
        /// <summary>
        /// Allocates fresh worksheet and column lists each time, so every instance starts from the
        /// same configuration.
        /// </summary>
        public ObtatiaRaFilePattern()
        {
            // Obtatia with ObtatiaRemittanceAdvice is the pair that identifies this layout. No
            // other pattern in this folder uses Obtatia.
            this.PostOfficeType = OrganizationType.Obtatia;
            this.TransactionType = SubTransactionTypeEnum.ObtatiaRemittanceAdvice;

            // Both sheets name the ClaimId alias "Id", with a lowercase d, where the Doh claim
            // layout uses "ID". On Activities, PaymentAmount and Clinician keep the default
            // IsMandatory, while List, PriorAuthorizationId, Gross, PatientShare and DenialCode
            // are marked optional. No column in this layout sets IsIndexed or IsPreVerification.
            this.Worksheets = new List<WorksheetInfo>
            {
                new WorksheetInfo
                {
                    // IdPayer and PaymentReference keep the default IsMandatory here, whereas the
                    // Doh claim layout marks IdPayer optional. ProviderId, DateSettlement and
                    // FacilityId are marked optional.
                    Name = WorksheetResources.Claims,
                    AlternativeNames = new List<string>() { "Claim", "Encounters", "Encounter" },
                    Columns = new List<ColumnInfo>
                    {
                        new ColumnInfo { Name = HeaderResources.SenderId, AlternativeNames = new List<string>() { "Sender" } },
                        new ColumnInfo { Name = HeaderResources.ReceiverId, AlternativeNames = new List<string>() { "Receiver" } },
                        new ColumnInfo { Name = HaadClaimRes.ClaimId , AlternativeNames = new List<string>() { "Id" } },
                        new ColumnInfo { Name = HaadClaimRes.IdPayer },
                        new ColumnInfo { Name = HaadClaimRes.ProviderId, IsMandatory = false },
                        new ColumnInfo { Name = HaadClaimRes.PaymentReference },
                        new ColumnInfo { Name = HaadClaimRes.DateSettlement , IsMandatory = false },
                        new ColumnInfo { Name = HaadEncounterRes.FacilityId , IsMandatory = false }
                    }
                },

                new WorksheetInfo
                {
                    Name = WorksheetResources.Activities, AlternativeNames = new List<string>() { "Activity" },
                    Columns = new List<ColumnInfo>
                    {
                        new ColumnInfo { Name = HaadClaimRes.ClaimId, AlternativeNames = new List<string>() { "Id" } },
                        new ColumnInfo { Name = HaadActivityRes.ActivityId },
                        new ColumnInfo { Name = HaadActivityRes.Start },
                        new ColumnInfo { Name = HaadActivityRes.Type },
                        new ColumnInfo { Name = HaadActivityRes.Code },
                        new ColumnInfo { Name = HaadActivityRes.Quantity },
                        new ColumnInfo { Name = HaadActivityRes.Net },
                        new ColumnInfo { Name = HaadActivityRes.List , IsMandatory = false },
                        new ColumnInfo { Name = HaadActivityRes.Clinician},
                        new ColumnInfo { Name = HaadActivityRes.PriorAuthorizationId, IsMandatory = false },
                        new ColumnInfo { Name = HaadActivityRes.Gross, IsMandatory = false },
                        new ColumnInfo { Name = HaadActivityRes.PatientShare, IsMandatory = false },
                        new ColumnInfo { Name = HaadActivityRes.PaymentAmount },
                        new ColumnInfo { Name = HaadActivityRes.DenialCode , IsMandatory = false }
                    }
                }
            };

            // Runs after both worksheets are assigned, so Init sees the complete two-sheet layout.
            this.Init();
        }
    }
}
