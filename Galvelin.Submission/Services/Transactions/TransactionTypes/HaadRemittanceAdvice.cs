/*
 * Turns a remittance advice workbook into transactions and summarises them. Parse first builds the
 * id tables, then GetClaims makes one transaction per filled Claims row, each holding one claim
 * with one encounter. GetActivity then attaches each filled Activities row to a claim through
 * TransactionHelper, and the list is merged. The order matters: activities can only be attached
 * once the claims exist and _idTables is set. GenerateSummaryTable later flattens the transactions
 * into one row per claim, splitting activity amounts into payments and take-backs by denial code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Primitives;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.Extensions;
using Galvelin.Submission.Repositories.Interfaces;

namespace Galvelin.Submission.Services.Transactions.TransactionTypes
{
    public class HaadRemittanceAdvice : TransactionManager
    {
        /// <summary>
        /// Is null until Parse runs, and is rebuilt on every Parse call; GetClaims and GetActivity
        /// both hand it to TransactionHelper.
        /// </summary>
        private IdTables _idTables;

        public HaadRemittanceAdvice(IExcelFileManager excelFileInfo, IValidationErrorsRepository errors)
            : base(excelFileInfo, errors, null)
        {
        }

        public override ITransactionsRepository Parse(string excelFileName, IVerificationErrorsRepository verificationErrors, string parentDir = null)
        {
            // Must be assigned before GetClaims and GetActivity, since both pass it to
            // TransactionHelper.
            _idTables =
                new IdTables(FileInfo, SubTransactionTypeEnum.DohRemittanceAdvice);

            // Claims are read before activities because GetActivity looks up the claim for each
            // activity among the transactions built here.
            var transactions = GetClaims(verificationErrors);
            GetActivity(transactions, verificationErrors);

            // The list still holds one transaction per claim row; MergeTransactions gets that list
            // and its result is what Parse returns.
            return TransactionHelper.MergeTransactions(SubTransactionTypeEnum.DohRemittanceAdvice, transactions);
        }

        public override object GenerateSummaryTable(IList<PostOfficeTransaction> transactions)
        {
            // Null or empty input gives null, not an empty list.
            if (transactions.IsNullOrEmpty())
                return null;

            // Each item is cast to RemittanceAdviceTransaction, and each root object becomes one
            // TableItemSummaryRa carrying its transaction's sender and receiver. So a transaction
            // with two claims gives two rows. Denial codes are compared after
            // ToOptimizedWithoutSpaces against DenialCodeTkbk001 and DenialCodeTkbk002.
            // TakeBackAmount sums the absolute values of coded activities that have a non-null
            // amount, and PaymentAmount sums the rest. For example, activities of 100 with no
            // denial code and -30 coded DenialCodeTkbk001 give PaymentAmount 100 and
            // TakeBackAmount 30.
            return transactions
                .SelectMany(transaction => ((RemittanceAdviceTransaction)transaction).RootObjects, (transaction, rootObject) => new TableItemSummaryRa
                {

                    From = transaction.SenderId,
                    To = transaction.ReceiverId,
                    ClaimId = rootObject.Id,
                    IdPayer = rootObject.IdPayer,
                    PaymentReference = rootObject.PaymentReference,

                    PaymentAmount = rootObject.Activities
                    .Where(w => w.DenialCode.Value.ToOptimizedWithoutSpaces() != StatisticsControlResources.DenialCodeTkbk001 && w.DenialCode.Value.ToOptimizedWithoutSpaces() != StatisticsControlResources.DenialCodeTkbk002)
                    .Sum(s => (decimal?)s.PaymentAmount),
                    
                    TakeBackAmount = rootObject.Activities
                    .Where(w=>  w.PaymentAmount.Value != null && !w.DenialCode.Value.IsNullOrEmpty() && (w.DenialCode.Value.ToOptimizedWithoutSpaces() == StatisticsControlResources.DenialCodeTkbk001 || w.DenialCode.Value.ToOptimizedWithoutSpaces() == StatisticsControlResources.DenialCodeTkbk002))
                    .Sum(s => Math.Abs(s.PaymentAmount.Value.Value))

                }).ToList();
        }

        /// <summary>
        /// Builds one RemittanceAdviceTransaction per filled Claims row and returns them in sheet
        /// order.
        /// </summary>
        private IList<PostOfficeTransaction> GetClaims(IVerificationErrorsRepository verificationErrors)
        {
            var transactions = new List<PostOfficeTransaction>();

            var claimsWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Claims);
            // The Activities sheet is not read here; it is only passed on to AddRootObject.
            var activitiesWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Activities);

            // Starts at row index 1, so row 0 is never read as data.
            for (var rowIterator = 1; rowIterator < claimsWorksheet.ExcelWorksheet.Rows.Count; rowIterator++)
            {

                var senderId = FileInfo.GetStringCell(claimsWorksheet, rowIterator, HeaderResources.SenderId);
                var receiverId = FileInfo.GetStringCell(claimsWorksheet, rowIterator, HeaderResources.ReceiverId);

                // A row is skipped only when sender and receiver are both empty; one of them is
                // enough to keep it.
                if (senderId.Value.IsNullOrEmpty() && receiverId.Value.IsNullOrEmpty())
                    continue;

                var transaction = new RemittanceAdviceTransaction
                {
                    SenderId = senderId,
                    ReceiverId = receiverId
                };

                // The transaction is added to the list before its claim is attached, so every kept
                // row yields a transaction.
                transactions.Add(transaction);

                var claim = new DohRootObject
                {
                    Id = FileInfo.GetStringCell(claimsWorksheet, rowIterator, HaadClaimRes.ClaimId),
                    IdPayer = FileInfo.GetStringCell(claimsWorksheet, rowIterator, HaadClaimRes.IdPayer),
                    ProviderId = FileInfo.GetStringCell(claimsWorksheet, rowIterator, HaadClaimRes.ProviderId),
                    PaymentReference = FileInfo.GetStringCell(claimsWorksheet, rowIterator, HaadClaimRes.PaymentReference),
                    DateSettlement = FileInfo.GetDateTimeCell(claimsWorksheet, rowIterator, HaadClaimRes.DateSettlement, verificationErrors)
                };

                // Each claim gets exactly one encounter, holding only the facility id from the
                // same row.
                claim.Encounters.Add(
                    new DohEncounter
                    {
                        FacilityId = FileInfo.GetStringCell(claimsWorksheet, rowIterator, HaadEncounterRes.FacilityId)
                    });

                // The claim is attached through the helper rather than directly, with the id
                // tables and Activities sheet passed along.
                TransactionHelper.AddRootObject(transaction, claim, SubTransactionTypeEnum.DohRemittanceAdvice, _idTables, null,
                    activitiesWorksheet, verificationErrors);
            }

            return transactions;
        }

        /// <summary>
        /// Fills the claims built by GetClaims with activities, then sets each claim's Start from
        /// its activities.
        /// </summary>
        private void GetActivity(IList<PostOfficeTransaction> transactions, IVerificationErrorsRepository verificationErrors)
        {
            var claimsWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Claims);
            var activitiesWorksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Activities);


            // Starts at row index 1, the same as the Claims loop.
            for (var rowIterator = 1; rowIterator < activitiesWorksheet.ExcelWorksheet.Rows.Count; rowIterator++)
            {
                var claimId = FileInfo.GetStringCell(activitiesWorksheet, rowIterator, HaadClaimRes.ClaimId);
                var code = FileInfo.GetStringCell(activitiesWorksheet, rowIterator, HaadActivityRes.Code);

                // Rows with neither a claim id nor a code are treated as blank and skipped.
                if (claimId.Value.IsNullOrEmpty() && code.Value.IsNullOrEmpty())
                    continue;

                // Type is read as text and converted with ToSourceableActivityType; every other
                // field is a raw string, date or decimal cell.
                var activity = new DohActivity
                {
                    Id = FileInfo.GetStringCell(activitiesWorksheet, rowIterator, HaadActivityRes.ActivityId),
                    Start = FileInfo.GetDateTimeCell(activitiesWorksheet, rowIterator, HaadActivityRes.Start, verificationErrors),
                    Type = FileInfo.GetStringCell(activitiesWorksheet, rowIterator, HaadActivityRes.Type).Value.ToSourceableActivityType(),
                    Code = code,
                    Quantity = FileInfo.GetDecimalCell(activitiesWorksheet, rowIterator, HaadActivityRes.Quantity),
                    Net = FileInfo.GetDecimalCell(activitiesWorksheet, rowIterator, HaadActivityRes.Net),
                    List = FileInfo.GetDecimalCell(activitiesWorksheet, rowIterator, HaadActivityRes.List),
                    OrderingClinician = FileInfo.GetStringCell(activitiesWorksheet, rowIterator, HaadActivityRes.OrderingClinician),
                    Clinician = FileInfo.GetStringCell(activitiesWorksheet, rowIterator, HaadActivityRes.Clinician),
                    PriorAuthorizationId = FileInfo.GetStringCell(activitiesWorksheet, rowIterator, HaadActivityRes.PriorAuthorizationId),
                    Gross = FileInfo.GetDecimalCell(activitiesWorksheet, rowIterator, HaadActivityRes.Gross),
                    PatientShare = FileInfo.GetDecimalCell(activitiesWorksheet, rowIterator, HaadActivityRes.PatientShare),
                    PaymentAmount = FileInfo.GetDecimalCell(activitiesWorksheet, rowIterator, HaadActivityRes.PaymentAmount),
                    DenialCode = FileInfo.GetStringCell(activitiesWorksheet, rowIterator, HaadActivityRes.DenialCode)

                };

                // Matching the activity to its claim happens inside AddActivity, which gets the
                // whole transaction list, the row's claim id and the Claims sheet.
                TransactionHelper.AddActivity(transactions, activity, SubTransactionTypeEnum.DohRemittanceAdvice, claimId,
                    _idTables, claimsWorksheet, null, verificationErrors);
            }

            // Runs only after every activity row has been attached, so each claim's Activities
            // list is complete.
            foreach (var transaction in transactions)
            {

                foreach (var rootObject in ((RemittanceAdviceTransaction)transaction).RootObjects)
                {
                    // Start takes the Start value of the first activity in the claim's list, or
                    // null when the claim has no activities, and the source part is always null.
                    rootObject.Start = new Sourceable<string, DateTime?>(null,
                        rootObject.Activities.FirstOrDefault()?.Start.Value);
                }
            }
        }
    }
}
