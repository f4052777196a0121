/*
 * One recognized Excel layout: its file pattern, worksheet name checks and optimized names.
 */
namespace Galvelin.Submission.Services.Interfaces {
    using Patterns;

    public interface IExcelFileInfo {
        BaseFilePattern FilePattern { get; }

        bool CheckWorksheetName(string name);
        string GetWorksheetOptimizedName(string worksheetName);
    }
}
