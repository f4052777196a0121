/*
 * Round-trips spreadsheets through SpreadsheetManager and WorksheetColumnMap, which finds columns
 * by their header titles. One test builds a titled worksheet, fills row 1 with typed values, saves
 * it as xlsx in the temp folder and reads it back. The other parses CSV bytes whose header repeats
 * a title and whose cells hold quotes and commas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Galvelin.Common.Entities;
using Galvelin.Common.Services.SpreadsheetService;
using GemBox.Spreadsheet;
using Xunit;

namespace Galvelin.Tests.Common
{
    public class SpreadsheetManagerTests
    {
        [Fact]
        public void CreatedWorksheetSavedAsXlsxReadsBackWithHeadersAndTypedValues()
        {
            var manager = new SpreadsheetManager();
            var columns = new List<ExcelWorksheetColumn>
            {
                new ExcelWorksheetColumn { Title = "Claim ID", Width = 30 },
                new ExcelWorksheetColumn { Title = "Net", CellStyle = new CellStyle { HorizontalAlignment = HorizontalAlignmentStyle.Right, NumberFormat = "#,##0.00" } },
                new ExcelWorksheetColumn { Title = "Start", CellStyle = new CellStyle { NumberFormat = "dd-MMM-yyyy HH:mm" } }
            };
            var file = new ExcelFile();
            var worksheet = manager.CreateWorksheet(file, columns, "Claims");
            var map = new WorksheetColumnMap(worksheet);
            var start = new DateTime(2023, 5, 14, 9, 30, 0);
            // Row 0 holds the titles written by CreateWorksheet, so data starts at row 1, and the
            // map resolves each title to its column index.
            worksheet.Rows[1].SetCellValue("CLM-001", map, "Claim ID");
            worksheet.Rows[1].SetCellValue(125.5m, map, "Net");
            worksheet.Rows[1].SetCellValue(start, map, "Start");
            manager.SetColumnsWidth(columns, worksheet);
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                file.Save(path, SaveOptions.XlsxDefault);

                var read = manager.GetWorksheet(path, "Claims");
                var readMap = new WorksheetColumnMap(read);
                var row = read.Rows[1];
                Assert.Equal(2, readMap.GetColumnIndex("Start"));
                Assert.Equal("CLM-001", row.GetCellValueAsString(readMap, "Claim ID"));
                Assert.Equal(125.5m, row.GetCellValueAsNullableDecimal(readMap, "Net"));
                Assert.Equal(start, row.GetCellValueAsNullableDateTime(readMap, "Start"));
                Assert.Equal(ExcelFont.BoldWeight, read.Cells[0, 0].Style.Font.Weight);
                // GemBox keeps column widths in 1/256 of a character, so the Width of 30 given for
                // the first column reads back as 30 * 256 = 7680.
                Assert.Equal(30 * 256, read.Columns[0].Width);
                // The header row must stay frozen after the save and the reload.
                Assert.Equal(1, read.Panes.FrozenRows);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CsvReportRowsMapByHeaderTitles()
        {
            // "Field Value" is a title twice. "12,5" is quoted, so its comma stays in one cell,
            // and the doubled quotes inside the next quoted field stand for one quote each.
            var csv = "Transaction,Rule ID,Field Value,Error Text,Field Value\r\n" +
                      "Claim.Submission,0042,\"12,5\",\"Code \"\"X\"\" is invalid\",7\r\n";

            var worksheet = new SpreadsheetManager().GetWorksheet(Encoding.UTF8.GetBytes(csv));
            var map = new WorksheetColumnMap(worksheet);
            var row = worksheet.Rows[1];

            Assert.Equal("Claim.Submission", row.GetCellValueAsString(map, "Transaction"));
            // "0042" is read as the number 42 while "12,5" stays text, so each cell comes back
            // with the type the parse gave it.
            Assert.Equal(42d, row.GetCellValue(map, "Rule ID"));
            Assert.Equal("12,5", row.GetCellValue(map, "Field Value"));
            // The third argument picks an occurrence of a repeated title: 2 gives the second
            // "Field Value" column, whose value is 7, and with no argument the first one is used.
            Assert.Equal(7d, row.GetCellValue(map, "Field Value", 2));
            Assert.Equal("Code \"X\" is invalid", row.GetCellValueAsString(map, "Error Text"));
            // A title that is not in the header gives null from GetCellValue, whereas asking the
            // map for a third occurrence of a title found only twice throws SpreadsheetException.
            Assert.Null(row.GetCellValue(map, "Reference Value"));
            Assert.Throws<SpreadsheetException>(() => map.GetColumnIndex("Field Value", 3));
        }
    }
}
