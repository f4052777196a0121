/*
 * Records problems found while checking an Excel workbook's worksheets, columns, dates and
 * cross-sheet references, each as a worksheet, an optional column and a message. Most adders call
 * IsNullOrEmpty on their worksheet and column names and throw ArgumentException when it holds,
 * then build a fixed message and pass it to AddError, which skips an exact duplicate. The two
 * AddEmpty methods resolve the worksheet's original name through the Excel file manager and use
 * the private AddEmptyElement with the same duplicate rule. Clear empties the shared list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Templates;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission.Repositories
{
    public class VerificationErrorsRepository : IVerificationErrorsRepository
    {
        public List<VerificationFileError> Errors { get; } = new List<VerificationFileError>();

        #region Methods

        /// <summary>
        /// Example: worksheet "Diagnoses", column "Claim.ID", value "C1" gives "Claim.ID = 'C1' is
        /// not found on worksheet Diagnoses."; a second identical call adds nothing.
        /// </summary>
        private void AddEmptyElement(string worksheet, string column, string columnValue)
        {
            var errorMessage = $"{column} = '{columnValue}' is not found on worksheet {worksheet}.";

            if (Errors.Any(x => x.Worksheet == worksheet
                             && x.Column == column
                             && x.Description == errorMessage))
            {
                return;
            }

            Errors.Add(new VerificationFileError(worksheet, column, errorMessage));
        }

        public void Clear()
        {
            Errors.Clear();
        }

        public void AddWorksheet(string worksheet)
        {
            // Throws a bare ArgumentException, with no message or parameter name, when
            // IsNullOrEmpty holds for the worksheet name.
            if (worksheet.IsNullOrEmpty())
            {
                throw new ArgumentException();
            }

            var errorMessage = $"Worksheet {worksheet} is not found.";

            // The column is null here, so duplicates are judged on worksheet and message alone.
            AddError(worksheet, null, errorMessage);
        }

        public void AddColumn(string worksheet, string column)
        {
            if (worksheet.IsNullOrEmpty() || column.IsNullOrEmpty())
            {
                throw new ArgumentException();
            }

            var errorMessage = $"Column {column} is not found on worksheet {worksheet}.";

            AddError(worksheet, column, errorMessage);
        }

        public void AddIndexedColumnCount(string worksheet, string column, int count)
        {
            if (worksheet.IsNullOrEmpty() || column.IsNullOrEmpty())
            {
                throw new ArgumentException();
            }

            var errorMessage = $"Indexed columns' count = '{count}'. Not match with other.";

            // Appends directly instead of through AddError, so repeated calls with the same
            // arguments produce repeated entries.
            Errors.Add(new VerificationFileError(worksheet, column, errorMessage));
        }

        public void AddIndexedColumnKeyPair(string worksheet, string column, int index)
        {
            if (worksheet.IsNullOrEmpty() || column.IsNullOrEmpty())
            {
                throw new ArgumentException();
            }

            var errorMessage = $"Column index = '{index}' not found key pair.";

            AddError(worksheet, column, errorMessage);
        }

        public void AddKeyPair(string worksheet, string column, string textValue, string mainWorksheet)
        {
            if (worksheet.IsNullOrEmpty() || column.IsNullOrEmpty())
            {
                throw new ArgumentException();
            }

            var errorMessage = $"{column} = '{textValue}' is not found on worksheet {mainWorksheet}.";

            AddError(worksheet, column, errorMessage);
        }

        public void AddObservationKeyPair(string worksheet, string column, string claimId, string textValue, string mainWorksheet)
        {
            if (worksheet.IsNullOrEmpty() || column.IsNullOrEmpty())
            {
                throw new ArgumentException();
            }

            // The message is built from claimId and textValue and always names the Activities
            // worksheet; the entry itself is filed under the worksheet and column arguments.
            var errorMessage = $"Claim ID = '{claimId}', Activity ID = '{textValue}' combination is not found on worksheet Activities.";

            AddError(worksheet, column, errorMessage);
        }

        public void AddEmptyDiagnoses(IExcelFileManager excelFile, string column, string claimId)
        {
            // The worksheet is looked up by its resource key with a null second argument, and its
            // OriginalName becomes the entry's worksheet; no argument check runs before
            // AddEmptyElement.
            var worksheet = excelFile.GetExcelWorksheetInfo(WorksheetResources.Diagnoses, null).OriginalName;
            AddEmptyElement(worksheet, column, claimId);
        }

        public void AddEmptyActivities(IExcelFileManager excelFile, string column, string claimId)
        {
            var worksheet = excelFile.GetExcelWorksheetInfo(WorksheetResources.Activities, null).OriginalName;
            AddEmptyElement(worksheet, column, claimId);
        }

        public void AddDateTimeError(string worksheet, string column, string dateTimeValue)
        {
            if (worksheet.IsNullOrEmpty() || column.IsNullOrEmpty())
            {
                throw new ArgumentException();
            }

            var errorMessage = $"{column} = '{dateTimeValue}' is not recognized as a date value.";
            AddError(worksheet, column, errorMessage);
        }

        /// <summary>
        /// Runs no argument check, so null or empty worksheet and column values are stored as
        /// given. Matching is ordinal and case-sensitive, so "Claims" and "claims" are kept as
        /// distinct entries.
        /// </summary>
        public void AddError(string worksheet, string column, string description)
        {
            if (Errors.Any(x => x.Worksheet == worksheet
                                && x.Column == column
                                && x.Description == description))
            {
                return;
            }

            Errors.Add(new VerificationFileError(worksheet, column, description));
        }

        #endregion
    }
}
