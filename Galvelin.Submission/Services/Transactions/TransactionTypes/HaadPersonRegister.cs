/*
 * Turns the persons worksheet of an Excel file into person-register transactions and works out
 * premium and VAT figures for their contracts. Parse first calls GetTransactions, which builds one
 * transaction per non-blank row and reads the member's contracts from repeated column groups.
 * Parse then hands that list to TransactionHelper.MergeTransactions and runs NormalizeTransactions
 * over the merged result. Normalization fills in collected premium, VAT percent and VAT in place
 * on the contract objects. GenerateSummaryTable is not on that path; it flattens finished
 * transactions into one summary row per root object.
 */
using AutoMapper;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Extensions;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;
using Galvelin.Submission.Services.Excel;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Connect;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using Galvelin.Common.Primitives;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Windows.Forms;
using Galvelin.Common.Templates;

namespace Galvelin.Submission.Services.Transactions.TransactionTypes
{
    /// <summary>
    /// Registeration of new members in HAAD database
    /// </summary>
    public class HaadPersonRegister : TransactionManager
    {
        public HaadPersonRegister(IExcelFileManager excelFileInfo, IValidationErrorsRepository errors) : base(excelFileInfo, errors)
        {
        }

        /// <summary>
        /// Iterate on excel Sheets and get related data
        /// </summary>
        public override ITransactionsRepository Parse(string excelFileName, IVerificationErrorsRepository verificationErrors, string parentDir = null)
        {
            // verificationErrors is passed down to the date readers and to the residency check,
            // which records an ArgumentException there instead of letting it escape.
            var transactions = GetTransactions(verificationErrors);

            // Normalization runs on the merged list, not on the raw rows, so it sees the contracts
            // as they stand after merging. It changes them in place, and the same repository is
            // returned.
            var repo = TransactionHelper.MergeTransactions(SubTransactionTypeEnum.DohPersonRegister, transactions);
            NormalizeTransactions(repo.Transactions);
            return repo;
        }

        /// <summary>
        /// Returns null, not an empty list, when the input is null or empty. Otherwise it returns a
        /// List&lt;TableItemSummaryPr&gt; with one entry per root object of each
        /// PersonRegisterTransaction, so a transaction with two root objects yields two rows.
        /// </summary>
        public override object GenerateSummaryTable(IList<PostOfficeTransaction> transactions)
        {
            if (transactions.IsNullOrEmpty())
                return null;

            var summaryList = new List<TableItemSummaryPr>();

            foreach (var transactionInputtedInfo in transactions)
            {
                // Transactions of any other type add no rows.
                if (!(transactionInputtedInfo is PersonRegisterTransaction transaction))
                    continue;

                foreach (var rootObject in transaction.RootObjects)
                {
                    var summary = new TableItemSummaryPr();

                    summary.From = transaction.SenderId.Value;
                    summary.To = transaction.ReceiverId.Value;

                    // Without a member id the row keeps only sender and receiver. Payer, TPA and
                    // package come from the first contract only, and a member whose contract list
                    // is null or empty leaves them unset.
                    if (rootObject.Member.Id.Value != null)
                    {
                        summary.MemberId = rootObject.Member.Id.Value;
                        var contract = rootObject.Member.Contracts?.FirstOrDefault();

                        if (contract != null)
                        {
                            summary.PayerId = contract.PayerId.Value;
                            summary.TpaId = contract.TpaId.Value;
                            summary.PackageName = contract.PackageName;
                        }
                    }

                    summaryList.Add(summary);
                }

            }

            return summaryList;
        }

        /// <summary>
        /// Works on each contract of each DohPostOfficeTransaction whose member has a contract
        /// list. Nothing is done unless renewal date, expiry date and gross premium are all
        /// present. For renewals before 1 January 2018, collected premium, VAT and VAT percent are
        /// reset to their defaults, which discards any sheet values. Later renewals get the figures
        /// worked out below.
        /// </summary>
        private void NormalizeTransactions(IList<PostOfficeTransaction> transactions)
        {
            foreach (var transaction in transactions)
            {
                if(!(transaction is DohPostOfficeTransaction dohTransaction)) continue;

                foreach (var rootObject in dohTransaction.RootObjects)
                {
                    if (rootObject.Member?.Contracts == null) continue;

                    foreach (var contracts in rootObject.Member.Contracts)
                    {

                        /// Normalisation
                        if (contracts.RenewalDate.Value != null
                            && contracts.ExpiryDate.Value != null
                            && contracts.GrossPremium.Value != null)
                        {
                            if (contracts.RenewalDate.Value < new DateTime(2018, 1, 1))
                            {
                                contracts.CollectedPremium = default(Sourceable<string, decimal?>);
                                contracts.Vat = default(Sourceable<string, decimal?>);
                                contracts.VatPercent = default(Sourceable<string, decimal?>);
                            }
                            else
                            {

                                // A collected premium supplied by the sheet is kept; only a
                                // missing one is pro-rated. The full term runs from the renewal
                                // date to one year later, so it is 366 days when it spans a 29
                                // February and 365 otherwise. Example: renewal 2020-01-01, expiry
                                // 2020-07-01 and gross 1000 give 1000 / 366 * 182 = 497.2677...,
                                // rounded to 497.27.
                                if (contracts.CollectedPremium.Value == null)
                                {

                                    //Get contract length (365, 366)
                                    var newExpiryDate = contracts.RenewalDate.Value.Value.AddYears(1);
                                    // Subtracting the nullable dates yields a nullable TimeSpan,
                                    // hence .Value before Days. The expiry subtraction below works
                                    // the same way, and an expiry earlier than the renewal makes
                                    // that day count, and so the premium, negative.
                                    var contractLength = (newExpiryDate - contracts.RenewalDate.Value).Value.Days;

                                    // Working Premium 
                                    var remainingContractLength = (contracts.ExpiryDate.Value - contracts.RenewalDate.Value).Value.Days;

                                    //Collected Premium = (grossPremium / contractMemberLength) * remainingContractLength
                                    contracts.CollectedPremium = (decimal.Round(contracts.GrossPremium.Value.Value / contractLength * remainingContractLength, 2)).ToSourceableNullableDecimal();
                                }

                                // If VAT is not presented, it will be 0 as agreed with Haad
                                if (contracts.VatPercent.Value == null)
                                {
                                    contracts.VatPercent = Decimal.Zero.ToSourceableNullableDecimal();
                                }

                                // VAT is the collected premium times the percent divided by 100,
                                // rounded to two places with decimal.Round's default banker's
                                // rounding. Continuing the example, 497.27 at 5 percent is
                                // 24.8635, which gives 24.86. A missing percent, set to zero just
                                // above, gives a VAT of 0.
                                if (contracts.CollectedPremium.Value != null && contracts.VatPercent.Value != null)
                                    contracts.Vat = decimal
                                        .Round(contracts.CollectedPremium.Value.Value * contracts.VatPercent.Value.Value / 100, 2)
                                        .ToSourceableNullableDecimal();

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one PersonRegisterTransaction holding a single DohRootObject for each data row of
        /// the persons worksheet. Row index 0 is not read. A row whose sender and receiver cells
        /// are both empty is skipped, so a row that holds only person data is ignored.
        /// </summary>
        private IList<PostOfficeTransaction> GetTransactions(IVerificationErrorsRepository verificationErrors)
        {
            var postOfficeTransactions = new List<PostOfficeTransaction>();
            var worksheetInfo = FileInfo.GetExcelWorksheetInfo(WorksheetResources.Persons);

            for (int i = 1; i < worksheetInfo.ExcelWorksheet.Rows.Count; ++i)
            {
                var senderId = FileInfo.GetStringCell(worksheetInfo, i, HeaderResources.SenderId);
                var receiverId = FileInfo.GetStringCell(worksheetInfo, i, HeaderResources.ReceiverId);

                if (senderId.Value.IsNullOrEmpty() && receiverId.Value.IsNullOrEmpty())
                    continue;

                var transaction = new PersonRegisterTransaction
                {
                    SenderId = senderId,
                    ReceiverId = receiverId
                };

                // Coded values such as nationality code, city code and emirate go through
                // conversion extensions on the cell value. The other fields keep the Sourceable
                // returned by the cell reader.
                var root = new DohRootObject(null)
                {
                    FirstName = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.FirstName),
                    ContactNumber = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.ContactNumber),
                    Nationality = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.Nationality),
                    City = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.City),
                    PassportNumber = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.PassportNumber),
                    UnifiedNumber = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.UnifiedNumber),
                    FirstNameEn = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.FirstNameEn),
                    MiddleNameEn = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.MiddleNameEn),
                    LastNameEn = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.LastNameEn),
                    FirstNameAr = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.FirstNameAr),
                    MiddleNameAr = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.MiddleNameAr),
                    LastNameAr = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.LastNameAr),
                    NationalityCode = FileInfo.GetIntCell(worksheetInfo, i, HaadPersonRes.NationalityCode).Value.ToSourceableNullableInt(),
                    CityCode = FileInfo.GetIntCell(worksheetInfo, i, HaadPersonRes.CityCode).Value.ToSourceableNullableInt(),
                    CountryOfResidence = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.CountryOfResidence),
                    EmirateOfResidence = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.EmirateOfResidence).Value.ToSourceableEmirate()
                };

                var memberId = FileInfo.GetStringCell(worksheetInfo, i, HaadMemberRes.MemberId);
                var isResident = FileInfo.GetStringCell(worksheetInfo, i, HaadPersonRes.IsResident);

                // If the converter rejects the IsResident text with an ArgumentException, the
                // error is logged against the IsResident column and IsResident stays null. The
                // converter also receives the mandatory flag from application settings. When
                // verificationErrors is null, the error is dropped without being recorded.
                bool? personIsResident = null;
                try
                {
                    personIsResident = isResident.Value.ToIsResident(AppSettings.Settings.Default.FlagIsResidentIsMandatory);
                }
                catch (ArgumentException ae) {
                    verificationErrors?.AddError(worksheetInfo.Name, HaadPersonRes.IsResident, ae.Message);    
                }

                root.Member = new DohMember()
                {
                    Id = memberId,
                    IsResident = personIsResident,
                    EmiratesIdNumber = FileInfo.GetStringCell(worksheetInfo, i, HaadMemberRes.EmiratesIdNumber),
                    BirthDate = FileInfo.GetDateTimeCell(worksheetInfo, i, HaadMemberRes.BirthDate, verificationErrors),
                    Gender = FileInfo.GetStringCell(worksheetInfo, i, HaadMemberRes.Gender).Value.ToSourceablePersonGender(),
                    Relation = FileInfo.GetStringCell(worksheetInfo, i, HaadMemberRes.Relation).Value.ToSourceableMemberRelation(),
                    RelationTo = FileInfo.GetStringCell(worksheetInfo, i, HaadMemberRes.RelationTo)
                };

                // Contracts are read only when the sheet has a start-date column. Each contract
                // field can appear as several indexed columns, one per contract slot. Slot c of
                // every group is read with the same index c, so the groups are paired by position.
                if (ExcelFileManager.CheckColumnPresent(worksheetInfo, HaadContractRes.StartDate.ToOptimizedName()))
                {
                    var payerIdIndexedColumnInfo = FileInfo.GetIndexedColumns(worksheetInfo, HaadContractRes.PayerId);
                    var tpaIdIndexedColumnInfo = FileInfo.GetIndexedColumns(worksheetInfo, HaadContractRes.TpaId);
                    var packageNameIndexedColumnInfo = FileInfo.GetIndexedColumns(worksheetInfo, HaadContractRes.PackageName);
                    var startDateIndexedColumnInfo = FileInfo.GetIndexedColumns(worksheetInfo, HaadContractRes.StartDate);
                    var renewalDateIndexedColumnInfo = FileInfo.GetIndexedColumns(worksheetInfo, HaadContractRes.RenewalDate);
                    var expiryDateIndexedColumnInfo = FileInfo.GetIndexedColumns(worksheetInfo, HaadContractRes.ExpiryDate);
                    var grossPremiumIndexedColumnInfo = FileInfo.GetIndexedColumns(worksheetInfo, HaadContractRes.GrossPremium);
                    var policyHolderIndexedColumnInfo = FileInfo.GetIndexedColumns(worksheetInfo, HaadContractRes.PolicyHolder);
                    var companyIdIndexedColumnInfo = FileInfo.GetIndexedColumns(worksheetInfo, HaadContractRes.CompanyId);
                    var collectedPremiumIndexedColumnInfo = FileInfo.GetIndexedColumns(worksheetInfo, HaadContractRes.CollectedPremium);
                    var vatIndexedColumnInfo = FileInfo.GetIndexedColumns(worksheetInfo, HaadContractRes.Vat);
                    var vatPercentIndexedColumnInfo = FileInfo.GetIndexedColumns(worksheetInfo, HaadContractRes.VatPercent);

                    // The number of start-date columns sets the number of slots.
                    for (int c = 0; c < startDateIndexedColumnInfo.Count; c++)
                    {
                        // This holds the package-name cell of slot c, and it is reused below as
                        // PackageName; a sheet without package-name columns leaves it empty.
                        var tpaIdValue = packageNameIndexedColumnInfo.IsNullOrEmpty() ? default(Sourceable<string, string>) : FileInfo.GetStringCell(worksheetInfo, i, packageNameIndexedColumnInfo[c].OptimizedName, packageNameIndexedColumnInfo[c].Index);

                        var startDateValue =
                            FileInfo.GetDateTimeCell(worksheetInfo, i, startDateIndexedColumnInfo[c].OptimizedName, verificationErrors, startDateIndexedColumnInfo[c].Index);

                        // A slot with neither a package name nor a start date counts as unused and
                        // adds no contract, even if other cells in it hold values.
                        if (tpaIdValue.Value.IsNullOrEmpty() && startDateValue.Value == null)
                            continue;

                        var contract = new DohContract();

                        // Each field is read only when its column group exists; otherwise the
                        // contract keeps its default for that field.
                        if (!payerIdIndexedColumnInfo.IsNullOrEmpty())
                            contract.PayerId = FileInfo.GetStringCell(worksheetInfo, i, payerIdIndexedColumnInfo[c].OptimizedName, payerIdIndexedColumnInfo[c].Index);

                        if (!tpaIdIndexedColumnInfo.IsNullOrEmpty())
                            contract.TpaId = FileInfo.GetStringCell(worksheetInfo, i, tpaIdIndexedColumnInfo[c].OptimizedName, tpaIdIndexedColumnInfo[c].Index);

                        if (!packageNameIndexedColumnInfo.IsNullOrEmpty())
                            contract.PackageName = tpaIdValue;

                        if (!startDateIndexedColumnInfo.IsNullOrEmpty())
                            contract.StartDate = startDateValue;

                        if (!renewalDateIndexedColumnInfo.IsNullOrEmpty())
                            contract.RenewalDate = FileInfo.GetDateTimeCell(worksheetInfo, i, renewalDateIndexedColumnInfo[c].OptimizedName, verificationErrors, renewalDateIndexedColumnInfo[c].Index);

                        if (!expiryDateIndexedColumnInfo.IsNullOrEmpty())
                            contract.ExpiryDate = FileInfo.GetDateTimeCell(worksheetInfo, i, expiryDateIndexedColumnInfo[c].OptimizedName, verificationErrors, expiryDateIndexedColumnInfo[c].Index);

                        if (!grossPremiumIndexedColumnInfo.IsNullOrEmpty())
                            contract.GrossPremium = FileInfo.GetDecimalCell(worksheetInfo, i, grossPremiumIndexedColumnInfo[c].OptimizedName, grossPremiumIndexedColumnInfo[c].Index);

                        if (!policyHolderIndexedColumnInfo.IsNullOrEmpty())
                            contract.PolicyHolder = FileInfo.GetStringCell(worksheetInfo, i,
                                policyHolderIndexedColumnInfo[c].OptimizedName, policyHolderIndexedColumnInfo[c].Index).Value.ToSourceableContractPolicyHolder();

                        if (!companyIdIndexedColumnInfo.IsNullOrEmpty())
                            contract.CompanyId = FileInfo.GetStringCell(worksheetInfo, i, companyIdIndexedColumnInfo[c].OptimizedName, companyIdIndexedColumnInfo[c].Index);

                        if (!collectedPremiumIndexedColumnInfo.IsNullOrEmpty())
                            contract.CollectedPremium = FileInfo.GetDecimalCell(worksheetInfo, i, collectedPremiumIndexedColumnInfo[c].OptimizedName, collectedPremiumIndexedColumnInfo[c].Index);

                        if (!vatIndexedColumnInfo.IsNullOrEmpty())
                            contract.Vat = FileInfo.GetDecimalCell(worksheetInfo, i, vatIndexedColumnInfo[c].OptimizedName, vatIndexedColumnInfo[c].Index);

                        if (!vatPercentIndexedColumnInfo.IsNullOrEmpty())
                            contract.VatPercent = FileInfo.GetDecimalCell(worksheetInfo, i, vatPercentIndexedColumnInfo[c].OptimizedName, vatPercentIndexedColumnInfo[c].Index);

                        root.Member.AddContract(contract);
                    }
                }

                // Each kept row becomes its own transaction here; combining rows is left to
                // MergeTransactions in Parse.
                transaction.AddRootObject(root);
                postOfficeTransactions.Add(transaction);
            }

            return postOfficeTransactions;
        }
    }
}
