/*
 * Describes a workbook's worksheets and columns as a BaseFilePattern, built one of two ways: from
 * an expected pattern, whose alternative names are precomputed in optimized form, or from a loaded
 * GemBox workbook, whose first row supplies the column names. Callers then look worksheets up in
 * FilePattern, either by optimized name for a yes/no check or by exact name to get the stored
 * optimized form. The pattern passed in is the same object that gets modified, so its
 * alternative-name lists are rebuilt on each construction rather than appended to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Templates;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Extensions;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.Services.Patterns;
using ExcelFile = GemBox.Spreadsheet.ExcelFile;

namespace Galvelin.Submission.Services.Excel
{
    public class ExcelFileInfo : IExcelFileInfo
    {
        /// <summary>
        /// Set by the pattern constructor, or replaced with a fresh pattern by InitAsExcel; the
        /// private setter keeps it fixed after construction.
        /// </summary>
        public BaseFilePattern FilePattern { get; private set; }

        public ExcelFileInfo(BaseFilePattern filePattern)
        {
            FilePattern = filePattern;
            InitAsPattern();
        }

        public ExcelFileInfo(ExcelFile excelFile)
        {
            InitAsExcel(excelFile);
        }

        /// <summary>
        /// Both sides go through ToOptimizedName, so the input is matched against each worksheet's
        /// OptimizedName rather than its raw Name; null or empty input returns false instead of
        /// throwing.
        /// </summary>
        public bool CheckWorksheetName(string name)
        {
            if (name.IsNullOrEmpty())
            {
                return false;
            }
            var optimizedName = name.ToOptimizedName();

            return FilePattern.Worksheets.FirstOrDefault(x => x.OptimizedName == optimizedName) != null;
        }

        /// <summary>
        /// Unlike CheckWorksheetName, this matches the raw Name exactly. When no worksheet matches,
        /// First throws InvalidOperationException, which is rethrown as an ArgumentException whose
        /// message is the requested name.
        /// </summary>
        public string GetWorksheetOptimizedName(string worksheetName)
        {
            if (worksheetName.IsNullOrEmpty())
            {
                throw new ArgumentNullException();
            }

            try
            {
                return FilePattern.Worksheets.First(x => x.Name == worksheetName).OptimizedName;
            }
            catch (Exception ex)
            {
                throw new ArgumentException(worksheetName, ex);
            }

        }

        private void InitAsPattern()
        {
            foreach (var sheetInfo in FilePattern.Worksheets)
            {
                if (sheetInfo.AlternativeNames != null)
                {
                    sheetInfo.OptimizedAlternativeNames = new List<string>();
                    foreach (var alternativeName in sheetInfo.AlternativeNames)
                    {
                        sheetInfo.OptimizedAlternativeNames.Add(alternativeName.ToOptimizedName());
                    }
                }

                foreach (var columnInfo in sheetInfo.Columns)
                {
                    if (columnInfo.AlternativeNames != null)
                    {
                        columnInfo.OptimizedAlternativeNames = new List<string>();
                        foreach (var alternativeName in columnInfo.AlternativeNames)
                        {
                            columnInfo.OptimizedAlternativeNames.Add(alternativeName.ToOptimizedName());
                        }
                    }
                }
            }
        }

        private void InitAsExcel(ExcelFile file)
        {
            FilePattern = new BaseFilePattern();
            foreach (var sheet in file.Worksheets)
            {
                var worksheetName = sheet.Name.Trim();
                var worksheetInfo = new WorksheetInfo { Name = worksheetName, ExcelWorksheet = sheet };
                FilePattern.Worksheets.Add(worksheetInfo);

                // Columns come from row 0 only, up to the used-column count GemBox reports. Blank
                // header cells get numbered placeholders, so headers A, blank, B, blank become A,
                // Empty 0, B, Empty 1.
                var columnsCountGemBox = sheet.CalculateMaxUsedColumns();
                var emptyIndex = 0;
                for (var columnIndex = 0; columnIndex < columnsCountGemBox; columnIndex++)
                {
                    var cell = sheet.Rows[0].Cells[columnIndex];

                    if (cell.Value == null)
                    {
                        worksheetInfo.Columns.Add(new ColumnInfo { Name = $"Empty {emptyIndex++}" });
                    }
                    else
                    {
                        worksheetInfo.Columns.Add(new ColumnInfo { Name = cell.StringValue });
                    }
                }
            }
        }
    }
}
