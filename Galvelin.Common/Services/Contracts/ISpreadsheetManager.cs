/*
 * Works with GemBox worksheets: loads one from a file path or a byte array, optionally by name,
 * and creates one from given columns with a title row index that defaults to 0. It also sets
 * column widths.
 */
using System.Collections.Generic;
using Galvelin.Common.Entities;
using GemBox.Spreadsheet;

namespace Galvelin.Common.Services.Contracts
{
    public interface ISpreadsheetManager
    {
        ExcelWorksheet GetWorksheet(string filePath, string worksheetName = null);
        ExcelWorksheet GetWorksheet(byte[] content, LoadOptions loadOptions = null, string worksheetName = null);
        ExcelWorksheet CreateWorksheet(ExcelFile excelFile, IList<ExcelWorksheetColumn> columns, string worksheetName, int titleRowIndex = 0);
        void SetColumnsWidth(IList<ExcelWorksheetColumn> columns, ExcelWorksheet worksheet);
    }
}
