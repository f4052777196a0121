/*
 * Reads the Members worksheet of an uploaded Excel file and turns each data row into a
 * MemberRegisterTransaction that holds one root object, its member, one establishment and any
 * number of contracts. Parse runs GetTransactions and hands the resulting list to
 * TransactionHelper.MergeTransactions. GenerateSummaryTable works on already built transactions
 * and flattens them into TableItemSummaryPr rows, one per root object. All cell access goes
 * through the inherited FileInfo manager, and date cells receive the caller's verification error
 * repository while they are read.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Connect;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Common.Templates;
using SourceableExtensions = Galvelin.Connect.Services.Obtatia.Extensions.SourceableExtensions;

namespace Galvelin.Submission.Services.Transactions.TransactionTypes
{
    /// <summary>
    /// Transaction type handler for Obtatia member registration sheets, plugged into the shared
    /// TransactionManager workflow.
    /// </summary>
    public class ObtatiaMemberRegister : TransactionManager
    {
        public ObtatiaMemberRegister(IExcelFileManager excelFileInfo, IValidationErrorsRepository errors) : base(excelFileInfo, errors, null)
        {

        }

        /// <summary>
        /// Only the worksheet already loaded into FileInfo is read; the file name and directory
        /// arguments are not used by this method.
        /// </summary>
        public override ITransactionsRepository Parse(string excelFileName, IVerificationErrorsRepository verificationErrors, string parentDir = null)
        {
            var transactions = GetTransactions(verificationErrors);
            // Rows are parsed first and then handed to the merge under the ObtatiaMemberRegister
            // sub-type.
            return TransactionHelper.MergeTransactions(SubTransactionTypeEnum.ObtatiaMemberRegister, transactions);
        }

        /// <summary>
        /// Produces one summary row per root object, not per transaction. For example, a
        /// transaction with two root objects gives two rows that share the same From and To values.
        /// </summary>
        public override object GenerateSummaryTable(IList<PostOfficeTransaction> transactions)
        {
            // An empty input gives null rather than an empty list, so callers must handle a null
            // result.
            if (transactions.IsNullOrEmpty())
                return null;
            var tableList = new List<TableItemSummaryPr>();
            foreach (var item in transactions)
            {
                // Items of any other transaction type are skipped, so they add no rows.
                var transaction = item as MemberRegisterTransaction;
                if (transaction != null)
                {
                    foreach (var rootObject in transaction.RootObjects)
                    {
                        // Sender and receiver are filled for every row, even when the member
                        // fields below are left unset.
                        var convert = new TableItemSummaryPr
                        {
                            From = transaction.SenderId.Value,
                            To = transaction.ReceiverId.Value
                        };
                        // Member and contract columns are filled only when the member Id holds a
                        // value; otherwise the row carries just From and To.
                        if (rootObject.Member.Id.Value != null)
                        {
                            convert.MemberId = (string)rootObject.Member.Id.Value;

                            // Only the first contract is summarised. A member with three contracts
                            // shows the payer, TPA and package of the first one only, and a member
                            // with no contracts (or a null list) leaves those columns empty.
                            var temp = rootObject.Member.Contracts?.FirstOrDefault();
                            if (temp != null)
                            {
                                convert.PayerId = (string)temp.PayerId.Value;
                                convert.TpaId = (string)temp.TpaId.Value;
                                convert.PackageName = (string) temp.PackageName;
                            }
                        }
                        tableList.Add(convert);
                    }
                }
            }
            return tableList;
        }

        /// <summary>
        /// Builds the transactions in worksheet order. Each row that passes the sender/receiver
        /// check yields exactly one transaction containing exactly one root object.
        /// </summary>
        private IList<PostOfficeTransaction> GetTransactions(IVerificationErrorsRepository verificationErrors)
        {
            var transactions = new List<PostOfficeTransaction>();
            var worksheet = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Members, null);
            // Row index 0 is not read as data, so parsing starts at row 1 and runs to the last
            // row.
            for (var rowIndex = 1; rowIndex < worksheet.ExcelWorksheet.Rows.Count; rowIndex++)
            {
                var senderId = FileInfo.GetStringCell(worksheet, rowIndex, HeaderResources.SenderId, 0);
                var receiverId = FileInfo.GetStringCell(worksheet, rowIndex, HeaderResources.ReceiverId, 0);

                // A row is treated as blank and skipped only when both sender and receiver are
                // empty; if either one is present, the row becomes a transaction.
                if (senderId.Value.IsNullOrEmpty() && receiverId.Value.IsNullOrEmpty())
                    continue;

                var transaction = new MemberRegisterTransaction();
                transaction.SenderId = senderId;
                transaction.ReceiverId = receiverId;
                // Every parsed transaction is marked as an original submission.
                transaction.DispositionFlag = DispositionFlagEnum.Original.ToSourceableEnum(null);
                // The transaction date is the local clock at parse time, read separately for each
                // row, not a value taken from the sheet.
                transaction.TransactionDate = System.DateTime.Now.ToSourceableNullableDateTime();

                #region Member

                // Cells with fixed values (marital status, emirate, salary, commission) are read
                // as text and converted through the Obtatia SourceableExtensions. Residential and
                // work location are read as integers.
                var rootObject = new ObtatiaRootObject
                {
                    FirstName = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.FirstName, 0),
                    SecondName = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.SecondName, 0),
                    FamilyName = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.FamilyName, 0),
                    ContactNumber = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.ContactNumber, 0),
                    Nationality = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.Nationality, 0),
                    PassportNumber = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.PassportNumber, 0),
                    MaritalStatus = SourceableExtensions.ToSourceablePersonMaritalStatus(FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.MaritalStatus, 0).Value),
                    Email = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.Email, 0),
                    Emirate = SourceableExtensions.ToSourceablePersonEmirate(FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.Emirate, 0).Value),
                    ResidentialLocation = FileInfo.GetIntCell(worksheet, rowIndex, ObtatiaMemberRes.ResidentialLocation, 0),
                    WorkLocation = FileInfo.GetIntCell(worksheet, rowIndex, ObtatiaMemberRes.WorkLocation, 0),
                    Salary = SourceableExtensions.ToSourceablePersonSalaryBracket(FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.Salary, 0).Value),
                    Commission = SourceableExtensions.ToSourceablePersonCommission(FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.Commission, 0).Value),
                    UidNumber = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.UIDNumber, 0)
                };

                // BirthDate is the only member field whose reader is given verificationErrors. The
                // remaining cells are read as strings and, where needed, converted to sourceable
                // enums.
                rootObject.Member = new ObtatiaMember
                {
                    Id = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.MemberId, 0),
                    EmiratesIdNumber = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.EmiratesIDNumber, 0),
                    BirthDate = FileInfo.GetDateTimeCell(worksheet, rowIndex, ObtatiaMemberRes.BirthDate, verificationErrors, 0),
                    Gender = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.Gender, 0).Value.ToSourceablePersonGender(),
                    Relation = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.Relation, 0).Value.ToSourceableMemberRelation(),
                    RelationTo = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.RelationTo, 0),
                    Establishments = new List<ObtatiaEstablishment>
                    {
                        new ObtatiaEstablishment
                        {
                            // Each member gets a list with exactly one establishment, built from
                            // the four establishment columns of the same row.
                            EntityType = SourceableExtensions.ToSourceableEstablishmentEntityType(FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.EstablishmentEntityType, 0).Value),
                            EntityId = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.EstablishmentEntityID, 0),
                            ContactNumber = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.EstablishmentContactNumber, 0),
                            Email = FileInfo.GetStringCell(worksheet, rowIndex, ObtatiaMemberRes.EstablishmentEmail, 0)
                        }
                    }
                };

                #endregion

                #region Contracts

                // Each contract field can appear in several numbered column groups. Each lookup
                // returns the matching columns with their name and index, and entry contractIndex
                // of every list describes the same contract slot.
                var payerIds = FileInfo.GetIndexedColumns(worksheet, ObtatiaMemberRes.PayerId);
                var productOrigins = FileInfo.GetIndexedColumns(worksheet, ObtatiaMemberRes.ProductOrigin);
                var productCodes = FileInfo.GetIndexedColumns(worksheet, ObtatiaMemberRes.ProductCode);
                var productIds = FileInfo.GetIndexedColumns(worksheet, ObtatiaMemberRes.ProductId);
                var policyIds = FileInfo.GetIndexedColumns(worksheet, ObtatiaMemberRes.PolicyId);
                var topUpPolicies = FileInfo.GetIndexedColumns(worksheet, ObtatiaMemberRes.TopUpPolicy);
                var enrollmentDates = FileInfo.GetIndexedColumns(worksheet, ObtatiaMemberRes.EnrollmentDate);
                var deletionDates = FileInfo.GetIndexedColumns(worksheet, ObtatiaMemberRes.DeletionDate);
                var grossPremiums = FileInfo.GetIndexedColumns(worksheet, ObtatiaMemberRes.GrossPremium);
                var actualPremiums = FileInfo.GetIndexedColumns(worksheet, ObtatiaMemberRes.ActualPremium);

                // The number of contract slots comes from the PayerId columns. Product origin is
                // indexed by contractIndex without a guard, so its list must be at least as long
                // as the payer list.
                for (var contractIndex = 0; contractIndex < payerIds.Count; contractIndex++)
                {
                    var payerId = FileInfo.GetStringCell(worksheet, rowIndex, payerIds[contractIndex].OptimizedName, payerIds[contractIndex].Index);
                    var originCell = FileInfo.GetStringCell(worksheet, rowIndex, productOrigins[contractIndex].OptimizedName, productOrigins[contractIndex].Index);
                    // A slot is skipped when both its payer and its product origin are empty. For
                    // example, if payer columns exist for three slots and a row fills only slots 1
                    // and 3, the member gets two contracts.
                    if (payerId.Value.IsNullOrEmpty() && originCell.Value.IsNullOrEmpty())
                        continue;
                    var contract = new ObtatiaContract();
                    // Each guard skips a field only when its whole column list is empty; a
                    // non-empty list is still indexed by contractIndex, so it must cover every
                    // payer slot.
                    if (!payerIds.IsNullOrEmpty())
                        contract.PayerId = FileInfo.GetStringCell(worksheet, rowIndex, payerIds[contractIndex].OptimizedName, payerIds[contractIndex].Index);
                    if (!productOrigins.IsNullOrEmpty())
                        contract.ProductOrigin = SourceableExtensions.ToSourceableContractProductOrigin(FileInfo.GetStringCell(worksheet, rowIndex, productOrigins[contractIndex].OptimizedName, productOrigins[contractIndex].Index).Value);
                    if (!productCodes.IsNullOrEmpty())
                        contract.ProductCode = FileInfo.GetStringCell(worksheet, rowIndex, productCodes[contractIndex].OptimizedName, productCodes[contractIndex].Index);
                    if (!productIds.IsNullOrEmpty())
                        contract.ProductId = FileInfo.GetStringCell(worksheet, rowIndex, productIds[contractIndex].OptimizedName, productIds[contractIndex].Index);
                    if (!policyIds.IsNullOrEmpty())
                        contract.PolicyId = FileInfo.GetStringCell(worksheet, rowIndex, policyIds[contractIndex].OptimizedName, policyIds[contractIndex].Index);
                    if (!topUpPolicies.IsNullOrEmpty())
                        contract.TopUpPolicy = SourceableExtensions.ToSourceableTopUpPolicy(FileInfo.GetStringCell(worksheet, rowIndex, topUpPolicies[contractIndex].OptimizedName, topUpPolicies[contractIndex].Index).Value);
                    // Enrollment and deletion dates are the contract fields whose readers receive
                    // verificationErrors, as BirthDate does for the member.
                    if (!enrollmentDates.IsNullOrEmpty())
                        contract.EnrollmentDate = FileInfo.GetDateTimeCell(worksheet, rowIndex, enrollmentDates[contractIndex].OptimizedName, verificationErrors, enrollmentDates[contractIndex].Index);
                    if (!deletionDates.IsNullOrEmpty())
                        contract.DeletionDate = FileInfo.GetDateTimeCell(worksheet, rowIndex, deletionDates[contractIndex].OptimizedName, verificationErrors, deletionDates[contractIndex].Index);
                    if (!grossPremiums.IsNullOrEmpty())
                        contract.GrossPremium = FileInfo.GetDecimalCell(worksheet, rowIndex, grossPremiums[contractIndex].OptimizedName, grossPremiums[contractIndex].Index);
                    if (!actualPremiums.IsNullOrEmpty())
                        contract.ActualPremium = FileInfo.GetDecimalCell(worksheet, rowIndex, actualPremiums[contractIndex].OptimizedName, actualPremiums[contractIndex].Index);
                    // Contracts are added in column-slot order, so the first filled slot becomes
                    // the first contract that GenerateSummaryTable reports.
                    rootObject.Member.AddContract(contract);
                }
                #endregion
                // The root object is attached only after all of its contracts have been collected.
                transaction.AddRootObject(rootObject);

                transactions.Add(transaction);
            }
            return transactions;
        }
    }
}
