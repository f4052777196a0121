/*
 * Attaches observations to claims and activities, with each call given a sub-transaction type.
 * File observations are built from extension, data and name. Custom ones are code and value pairs,
 * added to an activity or, through AddCustom, to a claim id, optionally to its last activity.
 * AddAttachment takes the worksheet, column, Excel file name and parent directory and reports into
 * validation errors. The Parse methods read from one worksheet row through an IExcelFileManager.
 */
namespace Galvelin.Submission.Services.Interfaces {
    using Connect;
    using Entities.Excel;
    using Enums;
    using Repositories.Interfaces;

    public interface IObservationManager {
        Observation CreateFileObservation(string fileExtension, string fileData, string fileName, 
                SubTransactionTypeEnum transactionType);
        void CustomObservationAddToActivity(Activity activity, string code, string val, 
                SubTransactionTypeEnum transactionType);

        void AddCustom(string claimId, string val, string code,
                SubTransactionTypeEnum transactionType, bool toLastActivity = false);
        void AddAttachment(string claimId, string worksheet, string column,
                string file, string excelFileName, string parentDir, SubTransactionTypeEnum transactionType,
                IValidationErrorsRepository errors);
        void GetObservation(RootObject rootObject);
        void ParseClaimCustomObservations(IExcelFileManager fileInfo, WorksheetInfo worksheet, int row, string claimId, SubTransactionTypeEnum transactionType);

        void ParseActivityCustomObservations(Activity activity, IExcelFileManager fileInfo, WorksheetInfo worksheet, int row, string claimId, SubTransactionTypeEnum transactionType);
    }
}
