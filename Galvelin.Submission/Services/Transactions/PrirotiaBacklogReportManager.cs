/*
 * Builds an e-claims backlog workbook from post office transactions and saves it under the Output
 * subfolder of the last opened folder. SaveExcelReport first adds a "Generated Files" summary
 * sheet, then one header-only sheet per worksheet in the input pattern, and then wraps the
 * finished workbook in an ExcelFileManager. It fills the first pattern sheet with one row per
 * claim activity. Only DohPostOfficeTransaction instances produce rows, and other transaction
 * types are skipped in both the summary and the claims sheet. The header sheets must exist before
 * filling, because the secondary diagnosis columns that FillClaimsWorksheet writes to are the ones
 * AddWorksheet created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Transactions;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Resources.TransactionElements;
using Galvelin.Submission.Services.Interfaces;
using GemBox.Spreadsheet;
using Galvelin.Submission.Services.Excel;

namespace Galvelin.Submission.Services.Transactions
{
    /// <summary>
    /// Holds only static methods and no fields, so each SaveExcelReport call builds and saves a new
    /// workbook.
    /// </summary>
    public class PrirotiaBacklogReportManager
    {
        /// <summary>
        /// Returns without writing anything when there are no transactions. The output path is
        /// fixed as Output/E-claims Backlog Report.xlsx under Settings.Default.LastOpenFolder, so
        /// every call saves to that same path.
        /// </summary>
        public static void SaveExcelReport(IExcelFileManager excelFileInfo, IList<PostOfficeTransaction> transactions, string fileName)
        {
            if (transactions.IsNullOrEmpty()) return;
            string filePath = System.IO.Path.Combine(Settings.Default.LastOpenFolder, "Output");
            string path = System.IO.Path.Combine(filePath, "E-claims Backlog Report.xlsx");

            ExcelFile file = new ExcelFile();
            // The summary sheet is added before the pattern sheets, so it becomes the first tab
            // and the pattern sheets follow in pattern order.
            AddFilesWorksheet(file, transactions);

            foreach (var worksheetInfo in excelFileInfo.Pattern.FilePattern.Worksheets)
            {
                AddWorksheet(file, excelFileInfo, worksheetInfo, transactions);
            }

            ExcelFileManager outputFileInfo = new ExcelFileManager();
            // The manager is built from the workbook after all header rows are written, so it sees
            // the final column layout, including the expanded indexed columns.
            outputFileInfo.InitializeFromFile(file, excelFileInfo.Pattern);
            // Only the first pattern worksheet receives claim rows, and any further pattern sheets
            // keep just their header row.
            FillClaimsWorksheet(outputFileInfo, excelFileInfo, transactions);
            outputFileInfo.File.Save(path);
        }

        /// <summary>
        /// Writes a six-column header, then one summary row per DOH transaction. rowIndex advances
        /// only for kept transactions, so skipped transaction types leave no blank rows.
        /// </summary>
        private static void AddFilesWorksheet(ExcelFile file, IEnumerable<PostOfficeTransaction> transactions)
        {
            var worksheet = file.Worksheets.Add("Generated Files");
            // Columns 0 and 1 keep the default width, and the File Name column gets ten times the
            // default.
            worksheet.Columns[2].Width = 2 * worksheet.DefaultColumnWidth;
            worksheet.Columns[3].Width = 2 * worksheet.DefaultColumnWidth;
            worksheet.Columns[4].Width = 3 * worksheet.DefaultColumnWidth;
            worksheet.Columns[5].Width = 10 * worksheet.DefaultColumnWidth;

            worksheet.Cells[0, 0].Value = "From";
            worksheet.Cells[0, 1].Value = "To";
            worksheet.Cells[0, 2].Value = "Date";
            worksheet.Cells[0, 3].Value = "Claims Count";
            worksheet.Cells[0, 4].Value = "Claimed Amount";
            worksheet.Cells[0, 5].Value = "File Name";
            // Runs after the header text is set, because FreezeHeader sizes its styled range from
            // the columns already in use.
            FreezeHeader(worksheet, new CellStyle(file));

            var rowIndex = 1;
            foreach (var transaction in transactions)
            {
                var dohPostOfficeTransaction = transaction as DohPostOfficeTransaction;
                if (dohPostOfficeTransaction == null) continue;
                worksheet.Cells[rowIndex, 0].Value = transaction.SenderId.Value;
                worksheet.Cells[rowIndex, 1].Value = transaction.ReceiverId.Value;
                var cell = worksheet.Cells[rowIndex, 2];
                cell.Value = transaction.TransactionDate.Value;
                cell.Style.NumberFormat = CellFormatResources.DateTime;

                cell = worksheet.Cells[rowIndex, 3];
                cell.Value = transaction.RecordCount;
                cell.Style.NumberFormat = CellFormatResources.Int;

                cell = worksheet.Cells[rowIndex, 4];
                // Sums Net over the transaction's claims. For example, claims with Net 100 and 250
                // give 350, and a transaction with no claims gives 0.
                cell.Value = dohPostOfficeTransaction.RootObjects.Sum(c => c.Net.Value);
                cell.Style.NumberFormat = CellFormatResources.Decimal;

                worksheet.Cells[rowIndex, 5].Value = transaction.TransactionFileName;

                rowIndex++;
            }
        }

        /// <summary>
        /// Creates a sheet holding only a header row. index is the next free column: a plain column
        /// takes one cell, while an indexed column expands into numbered cells, which shifts every
        /// later column to the right.
        /// </summary>
        private static void AddWorksheet(ExcelFile file, IExcelFileManager excelFileInfo, WorksheetInfo worksheetInfo,
            IList<PostOfficeTransaction> transactions)
        {
            var worksheet = file.Worksheets.Add(worksheetInfo.Name);
            var index = 0;
            foreach (var columnInfo in worksheetInfo.Columns)
            {
                if (!columnInfo.IsIndexed)
                {
                    var cell = worksheet.Cells[0, index];
                    cell.Value = columnInfo.Name;
                    cell.Column.Width = 2 * worksheet.DefaultColumnWidth;
                    index++;
                }
                else
                {
                    // Finds the largest number of non-principal diagnoses on any single claim across
                    // all transactions, starting from 0. For example, claims with 1, 4 and 2 such
                    // diagnoses give 4, so the indexed column becomes "Name 1" to "Name 4". With
                    // no such diagnoses, no column is written for it.
                    var maxDiagnosisCount = transactions.OfType<DohPostOfficeTransaction>()
                        .Aggregate(0, (current, t) => t.RootObjects
                            .Select(claim => claim.Diagnoses.Count(diagnosis => diagnosis.Type.Value != DohDiagnosisTypeEnum.Principal))
                            .Concat(new[] {current}).Max());
                    // When maxDiagnosisCount is 0 this loop does not run, so index stays put and
                    // the next pattern column takes this position.
                    for (int j = 1; j <= maxDiagnosisCount; j++)
                    {
                        var cell = worksheet.Cells[0, index];
                        cell.Value = $"{columnInfo.Name} {j}";
                        cell.Column.Width = 2 * worksheet.DefaultColumnWidth;
                        index++;
                    }
                }
            }
            FreezeHeader(worksheet, new CellStyle(file));
        }

        /// <summary>
        /// Styles row 0 from column A through the last used column, makes that row three default
        /// rows high and freezes it. The range comes from CalculateMaxUsedColumns, so the header
        /// text must already be written when this is called.
        /// </summary>
        private static void FreezeHeader(ExcelWorksheet worksheet, CellStyle headerStyle)
        {
            headerStyle.HorizontalAlignment = HorizontalAlignmentStyle.Center;
            headerStyle.VerticalAlignment = VerticalAlignmentStyle.Center;
            headerStyle.FillPattern.SetSolid(Color.LightGray);
            headerStyle.Font.Weight = ExcelFont.BoldWeight;
            headerStyle.WrapText = true;

            // This later setting replaces the Center set above, so header text sits at the top of
            // the tall header cells.
            headerStyle.VerticalAlignment = VerticalAlignmentStyle.Top;
            worksheet.Cells.GetSubrangeAbsolute(0, 0, 0, worksheet.CalculateMaxUsedColumns() - 1).Style = headerStyle;
            worksheet.Rows[0].Height = 3 * worksheet.DefaultRowHeight;

            // Freezes no columns and one row, so the header stays visible and scrolling starts at
            // A2.
            worksheet.Panes = new WorksheetPanes(PanesState.Frozen, 0, 1, "A2", PanePosition.BottomLeft);
        }

        /// <summary>
        /// Writes one row per activity, starting at row 1 under the header and running on across
        /// all DOH transactions. A claim with three activities takes three rows, with its claim,
        /// member, encounter, diagnosis and invoice fields repeated on each row. A claim with no
        /// activities gets no row at all.
        /// </summary>
        private static void FillClaimsWorksheet(IExcelFileManager outputFileInfo, IExcelFileManager excelFileInfo, IEnumerable<PostOfficeTransaction> transactions)
        {
            // Finds the sheet by the first pattern worksheet's name. AddWorksheet gave the new
            // sheet that same name, so this resolves to the sheet built in SaveExcelReport.
            var outputWorksheetInfo = outputFileInfo.GetExcelWorksheetInfo(excelFileInfo.Pattern.FilePattern.Worksheets[0].Name);
            var rowIndex = 1;

            foreach (PostOfficeTransaction transaction in transactions)
            {
                var dohPostOfficeTransaction = transaction as DohPostOfficeTransaction;
                if (dohPostOfficeTransaction == null) continue;

                foreach (var rootOdject in dohPostOfficeTransaction.RootObjects)
                {
                    for (int j = 0; j < rootOdject.Activities.Count; j++)
                    {
                        // Fill claim data
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HeaderResources.SenderId, isOptimizedName: false).Value = transaction.SenderId.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HeaderResources.ReceiverId, isOptimizedName: false).Value = transaction.ReceiverId.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadClaimRes.ClaimId, isOptimizedName: false).Value = rootOdject.Id.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadClaimRes.PayerId, isOptimizedName: false).Value = rootOdject.PayerId.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadClaimRes.ProviderId, isOptimizedName: false).Value = rootOdject.ProviderId.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadClaimRes.MemberId, isOptimizedName: false).Value = rootOdject.Member.Id.Value;

                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.EmiratesID, isOptimizedName: false).Value = rootOdject.Member.EmiratesIdNumber.Value;
                        // All encounter fields are read from the first encounter in the list only.
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.PatientFileNo, isOptimizedName: false).Value = rootOdject.Encounters[0].PatientId.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.EncounterType, isOptimizedName: false).Value = rootOdject.Encounters[0].Type.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.EncounterStartType, isOptimizedName: false).Value = rootOdject.Encounters[0].StartType.Value;

                        if (!rootOdject.Diagnoses.IsNullOrEmpty())
                        {
                            // The principal code is taken from the first diagnosis in the list,
                            // whatever its type.
                            outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.PrincipalDiagnosisCode, isOptimizedName: false).Value =
                                rootOdject.Diagnoses[0].Code.Value;
                            var secondaryDiagnosisColumns = outputFileInfo.GetIndexedColumns(outputWorksheetInfo, PrirotiaResources.SecondaryDiagnosisCode);
                            // Only Secondary-type diagnoses are written here. AddWorksheet sized
                            // the columns from all non-principal diagnoses across every claim, so
                            // a claim with fewer secondary diagnoses leaves its trailing indexed
                            // cells empty. For example, with 4 columns, a claim with 2 secondary
                            // diagnoses fills columns 1 and 2.
                            var secondaryDiagnoses = rootOdject.Diagnoses.Where(x=>x.Type.Value == DohDiagnosisTypeEnum.Secondary).Select(x => x.Code.Value).ToList();
                            for (int j1 = 0; j1 < secondaryDiagnoses.Count; j1++)
                            {
                                // Secondary diagnoses go into the indexed columns in list order.
                                // Their count is sized in AddWorksheet from the largest
                                // non-principal count, so the first pattern sheet must hold that
                                // indexed column.
                                outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.SecondaryDiagnosisCode, secondaryDiagnosisColumns[j1].Index, isOptimizedName: false).Value = secondaryDiagnoses[j1];
                            }
                        }

                        // The fields from here down come from the current activity, so they differ
                        // between the rows of one claim.
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.StartDateAndTime, isOptimizedName: false).Value = rootOdject.Activities[j].Start.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.ActivityType, isOptimizedName: false).Value = rootOdject.Activities[j].Type.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.ActivityCode, isOptimizedName: false).Value = rootOdject.Activities[j].Code.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadActivityRes.Quantity, isOptimizedName: false).Value = rootOdject.Activities[j].Quantity.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadActivityRes.Gross, isOptimizedName: false).Value = rootOdject.Activities[j].Gross.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadActivityRes.PatientShare, isOptimizedName: false).Value = rootOdject.Activities[j].PatientShare.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadActivityRes.Net, isOptimizedName: false).Value = rootOdject.Activities[j].Net.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadActivityRes.OrderingClinician, isOptimizedName: false).Value = rootOdject.Activities[j].OrderingClinician.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadActivityRes.Clinician, isOptimizedName: false).Value = rootOdject.Activities[j].Clinician.Value;
                        outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.PriorAuthorizationNo, isOptimizedName: false).Value = rootOdject.Activities[j].PriorAuthorizationId.Value;

                        // Each observation is matched against three known codes, and any other
                        // code is ignored. If an activity holds two observations with the same
                        // code, the later one overwrites the cell.
                        foreach (DohObservation observation in rootOdject.Activities[j].Observations)
                        {
                            if (observation.Code.Value == PrirotiaObservationCodeRes.FillCounter)
                            {
                                outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.FillCounter, isOptimizedName: false).Value = observation.Value.Value;
                            }
                            if (observation.Code.Value == PrirotiaObservationCodeRes.PrescriptionNo)
                            {
                                outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.PrescriptionNo, isOptimizedName: false).Value = observation.Value.Value;
                            }
                            if (observation.Code.Value == PrirotiaObservationCodeRes.InternalCode)
                            {
                                // The observation with the InternalCode code fills the LawsonNo
                                // column.
                                outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, PrirotiaResources.LawsonNo, isOptimizedName: false).Value = observation.Value.Value;
                            }
                        }

                        // Patient name, email and mobile are written only when the claim has an
                        // electronic medical invoice; otherwise those cells are left as they are.
                        var emi = rootOdject.GetElectronicMedicalInvoice();
                        if (emi != null)
                        {
                            outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadClaimRes.PatientName, isOptimizedName: false).Value = emi.PatientName;
                            outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadClaimRes.Email, isOptimizedName: false).Value = emi.Email;
                            outputFileInfo.GetCell(outputWorksheetInfo, rowIndex, HaadClaimRes.Mobile, isOptimizedName: false).Value = emi.Mobile;
                        }
                        // Advances once per activity, so the next activity, claim or transaction
                        // starts on a new row.
                        rowIndex++;
                    }
                }
            }
        }
    }
}
