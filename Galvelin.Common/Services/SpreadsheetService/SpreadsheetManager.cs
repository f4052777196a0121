/*
 * Wraps GemBox.Spreadsheet to load a worksheet from a file path or a byte array, to add a styled
 * worksheet with a title row, and to size its columns. The license is set in the constructor, so
 * any instance can load or create files. CreateWorksheet writes titles and styles from the
 * ExcelWorksheetColumn list. SetColumnsWidth then takes the same list, with matching positions, to
 * set widths.
 */
using System.Collections.Generic;
using System.IO;
using GemBox.Spreadsheet;
using Galvelin.Common.Entities;
using Galvelin.Common.Services.Contracts;
using Galvelin.Common.Templates;

namespace Galvelin.Common.Services.SpreadsheetService
{
    public class SpreadsheetManager: ISpreadsheetManager
    {
        #region - Constructors -

        public SpreadsheetManager()
        {
            // GemBox needs SetLicense before any ExcelFile is loaded or created, and each new
            // manager calls it again.
            SpreadsheetInfo.SetLicense("YOUR-GEMBOX-LICENSE-KEY");
        }

        #endregion //- Constructors -

        #region - Public Methods -

        /// <summary>
        /// A blank name or a missing file gives null. A worksheetName that is not in the workbook
        /// is left to the GemBox indexer.
        /// </summary>
        public ExcelWorksheet GetWorksheet(string excelFileName, string worksheetName = null)
        {
            if (string.IsNullOrWhiteSpace(excelFileName) || !File.Exists(excelFileName))
            {
                return null;
            }

            var excelFile = ExcelFile.Load(excelFileName);

            return (!string.IsNullOrWhiteSpace(worksheetName))
                ? excelFile.Worksheets[worksheetName]
                : excelFile.Worksheets[0];
        }

        public ExcelWorksheet GetWorksheet(byte[] excelFileContent, LoadOptions loadOptions = null, string worksheetName = null)
        {
            if (excelFileContent == null)
            {
                return null;
            }

            // Without explicit options the bytes are read as CSV with default settings, so other
            // formats such as XLSX need matching load options.
            loadOptions = loadOptions ?? LoadOptions.CsvDefault;

            ExcelFile excelFile;
            // Load reads the workbook into the ExcelFile object, so the stream is disposed right
            // after it.
            using (var excelFileStream = new MemoryStream(excelFileContent))
            {
                excelFile = ExcelFile.Load(excelFileStream, loadOptions);
            }

            return (!string.IsNullOrWhiteSpace(worksheetName))
                ? excelFile.Worksheets[worksheetName]
                : excelFile.Worksheets[0];
        }

        public ExcelWorksheet CreateWorksheet(ExcelFile excelFile, IList<ExcelWorksheetColumn> columns, string worksheetName, int titleRowIndex = 0)
        {
            if (excelFile == null)
            {
                throw new System.ArgumentException("Excel file object cannot be null", "excelFile");
            }

            var worksheet = excelFile.Worksheets.Add(worksheetName);
            // When the column list is empty, the new sheet is returned blank, with no frozen
            // panes, styles or titles.
            if (columns.IsNullOrEmpty())
            {
                return worksheet;
            }

            // The split is fixed below the first row, with "A2" as the top-left cell of the
            // scrolling pane, whatever titleRowIndex is.
            worksheet.Panes = new WorksheetPanes(
                PanesState.Frozen,
                0,
                1,
                "A2",
                PanePosition.BottomLeft);

            for (var columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                // The column takes the style of its ExcelWorksheetColumn and is then centered
                // vertically.
                worksheet.Columns[columnIndex].Style = columns[columnIndex].CellStyle;
                worksheet.Columns[columnIndex].Style.VerticalAlignment = VerticalAlignmentStyle.Center;

                var cell = worksheet.Cells[titleRowIndex, columnIndex];

                cell.Value = columns[columnIndex].Title;
                // The title cell gets its own style, bold and centered, so it does not take the
                // column's cell style; a solid white and steel-blue fill is added next.
                cell.Style = new CellStyle
                {
                    HorizontalAlignment = HorizontalAlignmentStyle.Center,
                    Font = new ExcelFont { Weight = ExcelFont.BoldWeight }
                };

                cell.Style.FillPattern.SetPattern(FillPatternStyle.Solid, SpreadsheetColor.FromName(ColorName.White), SpreadsheetColor.FromName(ColorName.SteelBlue));
            }

            return worksheet;
        }

        public void SetColumnsWidth(IList<ExcelWorksheetColumn> columns, ExcelWorksheet worksheet)
        {
            if (columns.IsNullOrEmpty())
            {
                return;
            }

            if (worksheet == null)
            {
                throw new System.ArgumentException("Excel worksheet object cannot be null", "worksheet");
            }

            foreach (var column in columns)
            {
                // A width of 0 means auto-fit to the content. Otherwise the width is multiplied by
                // 256, because GemBox column widths are in 1/256 of a character width, so 20
                // becomes 5120.
                if (column.Width != 0)
                {
                    worksheet.Columns[columns.IndexOf(column)].Width = 256 * column.Width;
                }
                else
                {
                    worksheet.Columns[columns.IndexOf(column)].AutoFit();
                }
            }
        }

        #endregion //- Public Methods -
    }
}
