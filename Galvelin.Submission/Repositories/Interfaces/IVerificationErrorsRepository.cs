/*
 * Collects VerificationFileError entries for structural problems in an Excel file.
 * IExcelFileManager.VerificationFile and GetDateTimeCell receive it, and entries point to a
 * worksheet and column, sometimes with a claim id, index, count or text value. AddEmptyDiagnoses
 * and AddEmptyActivities take the file manager itself instead of a worksheet name.
 */
namespace Galvelin.Submission.Repositories.Interfaces {
    using System.Collections.Generic;
    using Entities;
    using Services.Interfaces;

    public interface IVerificationErrorsRepository {
        List<VerificationFileError> Errors { get; }

        void Clear();
        void AddWorksheet(string worksheet);
        void AddColumn(string worksheet, string column);
        void AddIndexedColumnCount(string worksheet, string column, int count);
        void AddKeyPair(string worksheet, string column, string textValue, string mainWorksheet);
        void AddObservationKeyPair(string worksheet, string column, string claimId, string textValue, string mainWorksheet);
        void AddEmptyDiagnoses(IExcelFileManager excelFile, string column, string claimId);
        void AddEmptyActivities(IExcelFileManager excelFile, string column, string claimId);
        void AddIndexedColumnKeyPair(string worksheet, string column, int index);
        void AddDateTimeError(string worksheet, string column, string dateTimeValue);
        void AddError(string worksheet, string column, string description);
    }
}
