/*
 * Wraps a GemBox ExcelFile matched to an IExcelFileInfo pattern. The file is either loaded by path
 * or set through InitializeFromFile with a pattern. VerificationFile checks it and records
 * problems in an IVerificationErrorsRepository. The typed cell getters take a WorksheetInfo from
 * GetExcelWorksheetInfo, a row, a column name and an optional index that defaults to 0, and return
 * Sourceable values.
 */
namespace Galvelin.Submission.Services.Interfaces {
    using System.Collections.Generic;
    using AppSettings;
    using Common.Primitives;
    using Entities.Excel;
    using GemBox.Spreadsheet;
    using Patterns;
    using Repositories.Interfaces;

    public interface IExcelFileManager {
        ExcelFile File { get; }
        IExcelFileInfo Pattern { get; }

        void LoadExcelFile(string filePath);
        void InitializeFromFile(ExcelFile file, IExcelFileInfo pattern);

        BaseFilePattern GetPreVerificationFilePattern(IFilePattens filePattens, IAppSettings appSettings, ILicenseService licenseService);

        void VerificationFile(IExcelFileInfo pattern, IVerificationErrorsRepository errors);

        bool CheckWorksheetPresent(string name);
        WorksheetInfo GetExcelWorksheetInfo(string name, IExcelFileInfo pattern = null);
        Sourceable<string, int?> GetIntCell(WorksheetInfo worksheetInfo, int row, string columnName, int index = 0);
        Sourceable<string, decimal?> GetDecimalCell(WorksheetInfo worksheetInfo, int row, string columnName, int index = 0);
        /// <summary>
        /// Same signature as GetDecimalCell, so only the name tells the two apart.
        /// </summary>
        Sourceable<string, decimal?> GetDecimalCell4(WorksheetInfo worksheetInfo, int row, string columnName, int index = 0);
        Sourceable<string, string> GetStringCell(WorksheetInfo worksheetInfo, int row, string columnName, int index = 0);
        /// <summary>
        /// This is the only typed getter that receives the verification errors repository.
        /// </summary>
        Sourceable<string, System.DateTime?> GetDateTimeCell(WorksheetInfo worksheetInfo, int row, string columnName,
            IVerificationErrorsRepository verificationErrors, int index = 0);
        List<ColumnInfo> GetIndexedColumns(WorksheetInfo worksheet, string name);
        List<ColumnInfo> GetCustomColumns(WorksheetInfo worksheet, string name);
        /// <summary>
        /// Returns the raw ExcelCell, and isOptimizedName defaults to true.
        /// </summary>
        ExcelCell GetCell(WorksheetInfo worksheetInfo, int row, string columnOptimizedName, int index = 0, bool isOptimizedName = true);

    }
}
