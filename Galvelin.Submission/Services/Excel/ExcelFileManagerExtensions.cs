using Galvelin.Common.Primitives;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission.Services.Excel
{
    public static class ExcelFileManagerExtensions
    {
        /// <summary>
        /// The form HaadClaimSubmission calls, GetStringCell&lt;string&gt;: the string cell read by
        /// IExcelFileManager.GetStringCell.
        /// </summary>
        public static Sourceable<string, string> GetStringCell<T>(this IExcelFileManager fileManager, WorksheetInfo worksheetInfo, int row, string columnName, int index = 0)
        {
            return fileManager.GetStringCell(worksheetInfo, row, columnName, index);
        }
    }
}
