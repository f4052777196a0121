/*
 * Pairs a named worksheet descriptor with its GemBox worksheet and its list of column descriptors.
 */
using System.Collections.Generic;
using GemBox.Spreadsheet;

namespace Galvelin.Submission.Entities.Excel
{
    public class WorksheetInfo: NameInfo
    {
        public ExcelWorksheet ExcelWorksheet { get; set; }
        public IList<ColumnInfo> Columns = new List<ColumnInfo>(); 
    }
}
