/*
 * Reads a remittance-advice workbook into post-office transactions and builds a per-claim summary
 * of payments and take-backs. Parse creates an id table for the file, then reads the Claims sheet,
 * making one transaction per usable row with one claim and one encounter each. It then reads the
 * Activities sheet and hands each activity to a helper that attaches it by its claim id. Finally a
 * helper merges the transactions. The id table is a field shared by both readers, so they only
 * work after Parse has set it. GenerateSummaryTable works on transactions that are already parsed
 * and casts each one to the remittance-advice type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Templates;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Extensions;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.Resources.TransactionElements;
namespace Galvelin.Submission.Services.Transactions.TransactionTypes
{
    public class ObtatiaRemittanceAdvice : TransactionManager
    {
        /// <summary>
        /// Null until Parse runs. It is replaced on every Parse call and passed by both row readers
        /// to the transaction helpers.
        /// </summary>
        private IdTables _idTables;

        public ObtatiaRemittanceAdvice(IExcelFileManager excelFileInfo, IValidationErrorsRepository errors) : base(excelFileInfo, errors)
        {
        }
        public override ITransactionsRepository Parse(string excelFileName, IVerificationErrorsRepository verificationErrors, string parentDir = null)
        {
            // Created before either reader runs, because GetClaims and GetActivity both pass it
            // on.
            _idTables = new IdTables(FileInfo, SubTransactionTypeEnum.ObtatiaRemittanceAdvice);

            var transactions = GetClaims(verificationErrors);
            // Must come after GetClaims, since activities are attached to claims that are already
            // in the list.
            GetActivity(transactions, verificationErrors);
           
            return TransactionHelper.MergeTransactions(SubTransactionTypeEnum.ObtatiaRemittanceAdvice, transactions);
        }

        public override object GenerateSummaryTable(IList<PostOfficeTransaction> transactions)
        {
            // Returns null, not an empty list, for null or empty input. Each claim gives one row,
            // with sender and receiver taken from its transaction. PaymentAmount sums payments
            // whose denial code is neither take-back code, and TakeBackAmount sums the absolute
            // payments carrying one of them. For example, payments of 100 with another code and
            // -30 with a take-back code give PaymentAmount 100 and TakeBackAmount 30.
            return transactions.IsNullOrEmpty() ? null :

                transactions

                .SelectMany(transaction => ((ObtatiaRemittanceAdviceTransaction)transaction).RootObjects,
                    (transaction, rootObject) =>
                        new TableItemSummaryRa
                        {
                            From = transaction.SenderId,
                            To = transaction.ReceiverId,
                            ClaimId = rootObject.Id,
                            IdPayer = rootObject.IdPayer,
                            PaymentReference = rootObject.PaymentReference,
                            PaymentAmount = rootObject.Activities
                                .Where(w =>
                                    w.DenialCode.Value.ToOptimizedWithoutSpaces() !=
                                    StatisticsControlResources.DenialCodeTkbk001
                                    && w.DenialCode.Value.ToOptimizedWithoutSpaces() !=
                                    StatisticsControlResources.DenialCodeTkbk002)
                                .Sum(s => s.PaymentAmount.Value),

                            TakeBackAmount = rootObject.Activities
                                .Where(w => w.PaymentAmount.Value.HasValue && !w.DenialCode.Value.IsNullOrEmpty()
                                    && (w.DenialCode.Value.ToOptimizedWithoutSpaces() ==
                                        StatisticsControlResources.DenialCodeTkbk001
                                        || w.DenialCode.Value.ToOptimizedWithoutSpaces() ==
                                        StatisticsControlResources.DenialCodeTkbk002))
                                .Sum(s => Math.Abs(s.PaymentAmount.Value.Value))
                        }

                ).ToList();
        }

        /// <summary>
        /// Builds one transaction per usable Claims row, even when sender and receiver repeat those
        /// of an earlier row. Duplicates are combined only by the merge step in Parse.
        /// </summary>
        private IList<PostOfficeTransaction> GetClaims(IVerificationErrorsRepository verificationErrors)
        {
            var transactions = new List<PostOfficeTransaction>();

            var claimWorksheetInfo = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Claims);
            // Only passed through to AddRootObject. Claims themselves are read from the Claims
            // sheet alone.
            var worksheetInfoActivity = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Activities);

            // Starts at row 1, so row 0 is never read as data.
            for (var row = 1; row < claimWorksheetInfo.ExcelWorksheet.Rows.Count; row++)
            {
                var senderCell = FileInfo.GetStringCell(claimWorksheetInfo, row, HeaderResources.SenderId);
                var receiverCell = FileInfo.GetStringCell(claimWorksheetInfo, row, HeaderResources.ReceiverId);

                // A row counts if either id is filled. Rows with both ids blank are skipped along
                // with any claim data they hold.
                if (!senderCell.Value.IsNullOrEmpty() ||
                    !receiverCell.Value.IsNullOrEmpty())
                {
                    var transaction = new ObtatiaRemittanceAdviceTransaction
                    {
                        SenderId = senderCell,
                        ReceiverId = receiverCell,

                    };
                    // Added to the list before its claim is attached. The helper fills the same
                    // object that the list holds.
                    transactions.Add(transaction);


                    var claim = new ObtatiaRootObject
                    {
                        Id = FileInfo.GetStringCell(claimWorksheetInfo, row, HaadClaimRes.ClaimId),
                        IdPayer = FileInfo.GetStringCell(claimWorksheetInfo, row, HaadClaimRes.IdPayer),
                        ProviderId = FileInfo.GetStringCell(claimWorksheetInfo, row, HaadClaimRes.ProviderId),
                        PaymentReference = FileInfo.GetStringCell(claimWorksheetInfo, row, HaadClaimRes.PaymentReference),
                        DateSettlement = FileInfo.GetDateTimeCell(claimWorksheetInfo, row, HaadClaimRes.DateSettlement, verificationErrors),
                    };

                    // Each claim row gives exactly one encounter, which carries only the facility
                    // id.
                    claim.Encounters.Add(new ObtatiaEncounter
                    {
                        FacilityId = FileInfo.GetStringCell(claimWorksheetInfo, row, HaadEncounterRes.FacilityId),

                    });
                    TransactionHelper.AddRootObject(transaction, claim, SubTransactionTypeEnum.ObtatiaRemittanceAdvice, _idTables, null, worksheetInfoActivity, verificationErrors);
                }

            }
            return transactions;
        }
        /// <summary>
        /// Attaches Activities rows to the claims made by GetClaims, then copies a start date onto
        /// each claim. It depends on transactions already holding those claims.
        /// </summary>
        private void GetActivity(IList<PostOfficeTransaction> transactions, IVerificationErrorsRepository verificationErrors)
        {
            var worksheetInfo = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Claims);
            var worksheetInfoActivity = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Activities);

            // Row 0 is skipped here as in GetClaims.
            for (var row = 1; row < worksheetInfoActivity.ExcelWorksheet.Rows.Count; row++)
            {
                // The claim id on an activity row is what links that row to its claim.
                var transactionIdCell = FileInfo.GetStringCell(worksheetInfoActivity, row, HaadClaimRes.ClaimId);
                var code = FileInfo.GetStringCell(worksheetInfoActivity, row, HaadActivityRes.Code);
                // A row is kept if either the claim id or the code is filled, so an activity with
                // a code but no claim id still reaches the helper.
                if (!transactionIdCell.Value.IsNullOrEmpty() || !code.Value.IsNullOrEmpty())
                {
                    var activity = new ObtatiaActivity
                    {
                        Id = FileInfo.GetStringCell(worksheetInfoActivity, row, HaadActivityRes.ActivityId),
                        Start = FileInfo.GetDateTimeCell(worksheetInfoActivity, row, HaadActivityRes.Start, verificationErrors),
                        Type = FileInfo.GetStringCell(worksheetInfoActivity, row, HaadActivityRes.Type).Value.ToSourceableActivityType(),
                        Code = code,
                        Quantity = FileInfo.GetDecimalCell(worksheetInfoActivity, row, HaadActivityRes.Quantity),
                        Net = FileInfo.GetDecimalCell(worksheetInfoActivity, row, HaadActivityRes.Net),
                        List = FileInfo.GetDecimalCell(worksheetInfoActivity, row, HaadActivityRes.List),
                        Clinician = FileInfo.GetStringCell(worksheetInfoActivity, row, HaadActivityRes.Clinician),
                        PriorAuthorizationId = FileInfo.GetStringCell(worksheetInfoActivity, row, HaadActivityRes.PriorAuthorizationId),
                        Gross = FileInfo.GetDecimalCell(worksheetInfoActivity, row, HaadActivityRes.Gross),
                        PatientShare = FileInfo.GetDecimalCell(worksheetInfoActivity, row, HaadActivityRes.PatientShare),
                        PaymentAmount = FileInfo.GetDecimalCell(worksheetInfoActivity, row, HaadActivityRes.PaymentAmount),
                        DenialCode = FileInfo.GetStringCell(worksheetInfoActivity, row, HaadActivityRes.DenialCode),
                    };

                    // The helper places the activity using the claim id cell, the shared id table
                    // and the Claims sheet info.
                    TransactionHelper.AddActivity(transactions, activity, SubTransactionTypeEnum.ObtatiaRemittanceAdvice, transactionIdCell, _idTables,
                        worksheetInfo, null, verificationErrors);

                }
            }

            // Runs only after every activity has been attached, so each claim's activities are
            // complete here.
            foreach (var transaction in transactions)
            {
                foreach (var rootObject in ((ObtatiaRemittanceAdviceTransaction)transaction).RootObjects)
                {
                    // Takes the first attached activity in list order. A claim with no activities
                    // gets a null start.
                    var activity = rootObject.Activities.FirstOrDefault();
                    // The claim's start takes the activity's date, with null as the first
                    // constructor argument.
                    rootObject.Start = new Sourceable<string, DateTime?>(null, activity?.Start.Value);
                }
            }
        }
    }
}
