/*
 * Checks Person.Register DoH transactions against the DoH Personal Profile service, puts the
 * service's version of each transaction in place of the parsed one, and writes an Excel report of
 * the fields that differ. Update drives the run: it deletes earlier reports and clears the shared
 * _data rows. For each Person_Register transaction it then calls UpdatePersonRegisterDetails,
 * which tries stored logins until one connects and passes the result to
 * CheckPersonRegisterDetails. That method compares the original and returned records field by
 * field and adds a report row through Add for each record with a difference. SaveExcelFileReport
 * then builds the sheet from _data, pairing each original value with its DoH value, and drops
 * pairs that show no difference.
 */
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Services;
using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Common.Constants;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Connectors;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Common.Services.IO;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.UI.PostOfficeLogins;
using DevExpress.DataProcessing;
using GemBox.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using BuiltInDocumentProperties = GemBox.Spreadsheet.BuiltInDocumentProperties;

namespace Galvelin.Submission.Services.Transactions
{
    public class DohPersonalProfileService : IDohPersonalProfileService
    {
        private readonly IPersonalProfileConnector _personalProfileConnector;
        private readonly IValidationErrorsRepository _errors;
        /// <summary>
        /// Header row of the report. Column 0 holds the member ID, and each field then takes two
        /// adjacent columns, original value first and DoH value second. ExcelFileSetData writes
        /// values in the same pairs, so this order must match the order of the report item's
        /// values.
        /// </summary>
        private readonly List<string> _columnNames = new List<string>
            {
                "Member ID",
                "Emirates ID Number (Original)",
                "Emirates ID Number (DoH)",
                "Unified Number (Original)",
                "Unified Number (DoH)",
                "Passport Number (Original)",
                "Passport Number (DoH)",
                "First Name English (Original)",
                "First Name English (DoH)",
                "Middle Name English (Original)",
                "Middle Name English (DoH)",
                "Last Name English (Original)",
                "Last Name English (DoH)",
                "First Name Arabic (Original)",
                "First Name Arabic (DoH)",
                "Middle Name Arabic (Original)",
                "Middle Name Arabic (DoH)",
                "Last Name Arabic (Original)",
                "Last Name Arabic (DoH)",
                "Birth Date (Original)",
                "Birth Date (DoH)",
                "Nationality Code (Original)",
                "Nationality Code (DoH)",
                "City Code (Original)",
                "City Code (DoH)",
            };
        /// <summary>
        /// Report rows collected during one Update call. Add fills them, ExcelFileSetData and
        /// ClearColumns read them, and each Update clears them first.
        /// </summary>
        private readonly List<DohUpdateReportItem> _data = new List<DohUpdateReportItem>();

        public DohPersonalProfileService(IPersonalProfileConnector personalProfileConnector, IValidationErrorsRepository errors)
        {
            _personalProfileConnector = personalProfileConnector;
            _errors = errors;
        }

        public void Update(string excelFileName, ITransactionsRepository transactionsRepository)
        {
            // Removed Old Report Files
            RemovedOldReportFiles();
            // Keeps rows from an earlier call out of this run's report.
            _data.Clear();

            foreach (var transactionsGroup in transactionsRepository.Groups)
            {
                // An index loop is used so that a returned transaction can replace the original at
                // the same position in the group's list.
                for (int i = 0; i < transactionsGroup.Transactions.Count; i++)
                {
                    var item = transactionsGroup.Transactions[i];

                    var dohPostOfficeTransaction = item as DohPostOfficeTransaction;

                    // Transactions of any other class are left untouched.
                    if (dohPostOfficeTransaction == null)
                    {
                        continue;
                    }

                    if (dohPostOfficeTransaction.TransactionType.Value == TransactionTypeEnum.Person_Register)
                    {
                        // Returns null when the update setting is off. Throws when no stored login
                        // connects, which ends the whole run with no report written.
                        var result = UpdatePersonRegisterDetails(dohPostOfficeTransaction, _errors);

                        if (result?.ModifiedPostOfficeTransaction != null)
                        {
                            dohPostOfficeTransaction = result.ModifiedPostOfficeTransaction;
                            // Later steps see the DoH-modified transaction instead of the one
                            // parsed from the file.
                            transactionsGroup.Transactions[i] = dohPostOfficeTransaction;
                        }
                    }
                }
            }

            // Writes nothing when no record differed.
            SaveExcelFileReport(excelFileName);
        }

        /// <summary>
        /// Removes previously exported report files
        /// </summary>
        private static void RemovedOldReportFiles()
        {
            var dir = new DirectoryInfo(AppSettings.Settings.Default.LastOpenFolder);

            // The pattern matches the name ExcelFileSave produces and any variant with extra text
            // before the extension. GetFiles throws if LastOpenFolder does not exist.
            foreach (var file in dir.GetFiles("*. DoH Updates Report*.xlsx"))
            {
                try
                {
                    // A file that cannot be deleted is skipped and stays in the folder.
                    File.Delete(file.FullName);
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Updates transactions using a DoH service
        /// </summary>
        /// <param name="transaction">DohPostOfficeTransaction to update</param>
        /// <param name="errors">Validation errors repository to store errors informed by DoH service</param>
        private PersonalProfileTransactionData UpdatePersonRegisterDetails(DohPostOfficeTransaction transaction, IValidationErrorsRepository errors)
        {
            // With the setting off, no service call is made and the transaction stays as parsed.
            if (!AppSettings.Settings.Default.UpdatePersonRegisterDetails)
            {
                return null;
            }

            var loginSettings = new GMSettings();
            // Get the credentials of the DOH environments the login dialog saves them under.
            // Production logins (Doh, DohSandbox: the production personal profile) come first, so
            // they are tried before test ones. The loop stops at the first login that connects.
            var locationInformation = SupportedPostOfficeEnvironments.ByDoh
                .OrderBy(x => x != Connect.PostOfficeEnvironmentTypeEnum.Doh && x != Connect.PostOfficeEnvironmentTypeEnum.DohSandbox)
                .SelectMany(x => loginSettings.GetAllCredentials(x, null)).ToList();

            PersonalProfileTransactionData transactionData = null;
            // count starts at the number of logins and is decremented only when one connects. It
            // therefore still equals the total when every login was skipped or failed to connect,
            // or when there are no logins, and that case throws below.
            var count = locationInformation.Count;

            foreach (var postOfficeLogin in locationInformation)
            {
                // Logins that lack a personal profile, a user name or a password are skipped
                // without a call.
                if ((postOfficeLogin?.PersonalProfile == null) || postOfficeLogin.PersonalProfile.Login.IsNullOrEmpty() || postOfficeLogin.PersonalProfile.Password.IsNullOrEmpty())
                {
                    continue;
                }

                transactionData = _personalProfileConnector.GetPersonalProfileDetails(postOfficeLogin.ToPersonalProfileLogin(), transaction, 1);

                // A failed connection moves on to the next login, so only a connected result is
                // checked and returned.
                if (!transactionData.IsConnected)
                {
                    continue;
                }

                count--;

                // Adds report rows for records that differ before the warnings are copied.
                CheckPersonRegisterDetails(transactionData);

                // Transfer warnings to errors repository
                foreach (var message in transactionData.ErrorMessages)
                {
                    // Messages are filed under the transaction's file name and type, so they
                    // appear alongside the other validation errors.
                    errors.Add(transaction.TransactionFileName, transaction.TransactionType.ToString(), message);
                }

                break;
            }

            if (count == locationInformation.Count)
            {
                throw new Exception("DoH Personal Profile authentication failed.")
                {
                    Source = "DoH Personal Profile Service"
                };
            }

            // ModifiedPostOfficeTransaction may still be null here, and in that case Update keeps
            // the original transaction.
            return transactionData;
        }

        /// <summary>
        /// Updates original transaction using values from DoH Personal Profile Service
        /// </summary>
        /// <param name="transactionData">Personal Profile transaction data</param>
        private void CheckPersonRegisterDetails(PersonalProfileTransactionData transactionData)
        {
            // Without a returned transaction there is nothing to compare and no row is added.
            if (transactionData.ModifiedPostOfficeTransaction == null)
            {
                return;
            }

            // Records are paired by index, so the returned transaction is expected to hold at
            // least as many root objects as the original, in the same order.
            for (int i = 0; i < transactionData.OriginalPostOfficeTransaction.RecordCount; i++)
            {
                var original = transactionData.OriginalPostOfficeTransaction.RootObjects[i];
                var modified = transactionData.ModifiedPostOfficeTransaction.RootObjects[i];
                var isTransactionModified = false;
                // Decided from the original Emirates ID before any comparison is made.
                var isDefaultId = original.Member.EmiratesIdNumber.Value.IsDefaultEmirateIdNumber();

                // Once one field differs, the remaining checks stop comparing. The row itself
                // stores both whole records, so all fields still reach the report.
                CheckUpdateElement(original.UnifiedNumber.Value, modified.UnifiedNumber.Value, ref isTransactionModified);

                // An empty Emirates ID from DoH is not counted as a change.
                if (!modified.Member.EmiratesIdNumber.Value.IsNullOrEmpty())
                {
                    CheckUpdateElement(original.Member.EmiratesIdNumber.Value, modified.Member.EmiratesIdNumber.Value, ref isTransactionModified);
                }

                CheckUpdateElement(original.FirstNameEn.Value, modified.FirstNameEn.Value, ref isTransactionModified);
                CheckUpdateElement(original.MiddleNameEn.Value, modified.MiddleNameEn.Value, ref isTransactionModified);
                CheckUpdateElement(original.LastNameEn.Value, modified.LastNameEn.Value, ref isTransactionModified);
                CheckUpdateElement(original.FirstNameAr.Value, modified.FirstNameAr.Value, ref isTransactionModified);
                CheckUpdateElement(original.MiddleNameAr.Value, modified.MiddleNameAr.Value, ref isTransactionModified);
                CheckUpdateElement(original.LastNameAr.Value, modified.LastNameAr.Value, ref isTransactionModified);
                CheckUpdateElement(original.PassportNumber.Value, modified.PassportNumber.Value, ref isTransactionModified);
                CheckUpdateElement(original.Member.BirthDate.Value, modified.Member.BirthDate.Value, ref isTransactionModified);

                // When the original Emirates ID counts as a default one, differences in
                // nationality or city code alone do not add a row.
                if (!isDefaultId)
                {
                    CheckUpdateElement(original.NationalityCode.Value, modified.NationalityCode.Value, ref isTransactionModified);
                    CheckUpdateElement(original.CityCode.Value, modified.CityCode.Value, ref isTransactionModified);
                }

                if (!isTransactionModified)
                {
                    continue;
                }

                // One row per differing record, so records with no difference never appear in the
                // report.
                Add(original, modified);
            }
        }

        private void SaveExcelFileReport(string excelFileName)
        {
            if (_data.Count == 0)
            {
                return;
            }

            // Generating Excel file
            var file = new ExcelFile();

            // Both property sets are cleared first, so only the properties added below are stored
            // in the workbook.
            file.DocumentProperties.BuiltIn.Clear();
            file.DocumentProperties.Custom.Clear();

            file.DocumentProperties.BuiltIn.Add(BuiltInDocumentProperties.Author, AppResourcesHelper.AppName);
            file.DocumentProperties.BuiltIn.Add(BuiltInDocumentProperties.Company, "Northwind Medical Systems Ltd");
            // Stores only the time of day as text, not the date.
            file.DocumentProperties.Custom.Add("Date Completed", DateTime.Now.ToLongTimeString());
            file.DocumentProperties.Custom.Add("Editor", "Northwind Medical Systems Ltd");
            file.DocumentProperties.Custom.Add("Owner", "Northwind Medical Systems Ltd");
            file.DocumentProperties.Custom.Add("Web Site", "https://www.vendor.example");
            file.DocumentProperties.Custom.Add("Contact E-mail", "contact@vendor.example");
            file.DocumentProperties.BuiltIn.Add(BuiltInDocumentProperties.Title, "DoH Updates Report for Person.Register Transaction");
            file.DocumentProperties.BuiltIn.Add(BuiltInDocumentProperties.Subject, "This file contains summary of original values along with values returned by DoH Personal Profile Service");
            file.DocumentProperties.Custom.Add("Client", "List of Health Authority licenses the GS is licensed to");
            // Order below matters: ExcelFileInitColumns fills the header before FreezeHeader
            // measures the used columns, and ClearColumns needs the data rows in place.
            var worksheet = file.Worksheets.Add("DoH Updates Report");

            // Init column headers
            ExcelFileInitColumns(worksheet);

            // format headers.
            FreezeHeader(worksheet, new CellStyle(file));

            // Set data
            ExcelFileSetData(worksheet);
            // Reads the data cells to decide which pairs to drop, and blanks values that match.
            ClearColumns(worksheet);

            // Only the base name of the input file is passed. The folder and suffix come from
            // ExcelFileSave.
            ExcelFileSave(file, Path.GetFileNameWithoutExtension(excelFileName));
        }

        /// <summary>
        /// Freezes top row (header) of excel worksheet.
        /// </summary>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="headerStyle">The header style.</param>
        private static void FreezeHeader(ExcelWorksheet worksheet, CellStyle headerStyle)
        {
            // horizontal alignment = Center
            headerStyle.HorizontalAlignment = HorizontalAlignmentStyle.Center;

            // vertical alignment = Center
            headerStyle.VerticalAlignment = VerticalAlignmentStyle.Center;

            // background color = Gray
            headerStyle.FillPattern.SetSolid(Color.LightGray);

            // Set font to bold.
            headerStyle.Font.Weight = 700;

            // wrap text.
            headerStyle.WrapText = true;

            // verical alignment = Top
            headerStyle.VerticalAlignment = VerticalAlignmentStyle.Top;

            // apply header style
            worksheet.Cells.GetSubrangeAbsolute(0, 0, 0, worksheet.CalculateMaxUsedColumns() - 1).Style = headerStyle;

            // set a larger height of the first row.
            worksheet.Rows[0].Height = 3 * worksheet.DefaultRowHeight;

            // freeze header.
            worksheet.Panes = new WorksheetPanes(PanesState.Frozen, 0, 1, "A2", PanePosition.BottomLeft);
        }

        /// <summary>
        ///     Initiates columns in the excel file
        /// </summary>
        /// <param name="worksheet">The worksheet.</param>
        private void ExcelFileInitColumns(ExcelWorksheet worksheet)
        {
            // init headers
            for (int i = 0; i < _columnNames.Count; i++)
            {
                // Each header column gets twice the default width.
                worksheet.Columns[i].Width = 2 * worksheet.DefaultColumnWidth;
                worksheet.Cells[0, i].Value = _columnNames[i];
            }
        }

        /// <summary>
        ///     Populates data in the Excel report
        /// </summary>
        /// <param name="worksheet">The worksheet.</param>
        private void ExcelFileSetData(ExcelWorksheet worksheet)
        {
            // Row 0 is the header, so data starts at row 1. ClearColumns reads rows 1 to
            // _data.Count on the same basis.
            var j = 1;
            foreach (var data in _data)
            {
                worksheet.Cells[j, 0].Value = data.MemberId;
                // Value i goes to column 1 + 2i and its DoH counterpart to the next column. For i
                // = 0 that is columns 1 and 2, and for i = 1 it is columns 3 and 4, matching the
                // header pairs.
                for (int i = 0; i < data.Original.Items.Length; i++)
                {
                    // Original value
                    worksheet.Cells[j, 1 + i * 2].Value = data.Original.Items[i];
                    // Verified value
                    worksheet.Cells[j, 1 + i * 2 + 1].Value = data.Doh.Items[i];
                }

                j++;
            }
        }

        /// <summary>
        /// Saves excel file in the provided folder
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="fileName">Name that will be used for the report file</param>
        private static void ExcelFileSave(ExcelFile file, string fileName)
        {
            // For an input named claims.xlsx, this gives "claims. DoH Updates Report.xlsx" in
            // LastOpenFolder.
            fileName = Path.Combine(AppSettings.Settings.Default.LastOpenFolder, $"{fileName}. DoH Updates Report.xlsx");

            if (File.Exists(fileName))
            {
                // An existing file is not overwritten; the name from FileManager.GetUniqueFileName
                // is used instead.
                fileName = FileManager.GetUniqueFileName(fileName);
            }

            file.Save(fileName, new XlsxSaveOptions());
        }

        /// <summary>
        /// Once result is true it stays true; otherwise it becomes true when the two values differ
        /// under the type's default equality. For strings that comparison is ordinal and
        /// case-sensitive, so "abc" and "ABC" count as a change, and so do null and "".
        /// </summary>
        private static void CheckUpdateElement<T>(T source, T newValue, ref bool result)
        {
            if (result) return;
            result = !EqualityComparer<T>.Default.Equals(source, newValue);
        }

        private void Add(DohRootObject original, DohRootObject modified)
        {
            _data.Add(new DohUpdateReportItem(original, modified));
        }

        /// <summary>
        /// Removes all columns for which do not have either updated or old field to compare
        /// </summary>
        private void ClearColumns(ExcelWorksheet worksheet)
        {
            // Starting at i = 1 checks pairs from columns 3 and 4 onward (i = 2 gives 5 and 6), so
            // the pair at columns 1 and 2 is never removed. The bound is recomputed on each pass
            // and shrinks as pairs are removed.
            for (int i = 1; i < worksheet.Columns.Count / 2; i++)
            {
                int firstIndex = 1 + i * 2;
                int secondIndex = 1 + i * 2 + 1;

                bool missingData = true;

                for (int j = 1; j <= _data.Count; j++)
                {
                    var originalCell = worksheet.Cells[j, firstIndex];
                    var dohCell = worksheet.Cells[j, secondIndex];

                    // Rows where both cells are empty neither keep nor drop the pair.
                    if (originalCell.Value == null && dohCell.Value == null)
                    {
                        continue;
                    }

                    // Matching values are compared as text and then blanked, so kept columns show
                    // only the cells that differ.
                    if (originalCell.Value != null && dohCell.Value != null && originalCell.StringValue == dohCell.StringValue)
                    {
                        originalCell.Value = null;
                        dohCell.Value = null;
                    }
                    else
                    {
                        // A difference, or a value on only one side, keeps the pair.
                        missingData = false;
                    }
                }

                if (missingData)
                {
                    // Removing the pair shifts later columns left by two. Decrementing i makes the
                    // next pass check the pair that moved into this position.
                    worksheet.Columns.Remove(firstIndex, 2);
                    i--;
                }
            }
        }
    }
}
