/*
 * Turns an error report, given as CSV bytes or ZIP bytes that UnzipContent unpacks, into a
 * ValidationErrorsCollection with one message per data row. Columns are found by header name, and
 * cell texts go through ToErrorType and Clear. An empty result is returned as null.
 */
using System;
using Galvelin.Common.Services.ZipArchivingService;
using Galvelin.Common.Templates;
using Galvelin.Common.Services.SpreadsheetService;

namespace Galvelin.Connect.Services
{
    public static class ValidationErrorsCollectionExtensions
    {
        #region Constants
        private const string CSV_COLUMN_HEADER_TYPE    = "Type";
        private const string CSV_COLUMN_HEADER_RULE_ID = "RuleID";
        private const string ERROR_TEXT                = "Error Text";
        private const string OBJECT_NAME               = "Object Name";
        private const string HAAD_FIELD                = "HAAD Field";
        private const string FIELD_VALUE               = "Field Value";
        #endregion

        /// <summary>
        /// Converts CSV or ZIP with CSV report to ValidationErrrosCollection.
        /// Use this method when we need to convert an error report file to collection of ValidationErrorMessages.
        /// Default value for rule id is set to 0 zero.
        /// </summary>
        public static ValidationErrorsCollection ConvertErrorsReportToValidationErrorsCollection(this byte[] errorsReport, FileExtensionType fileExtensionType)
        {
            if (errorsReport == null)
            {
                return null;
            }
            // Any other extension throws before unpacking starts; null input has already returned
            // null.
            if (fileExtensionType != FileExtensionType.CSV && fileExtensionType != FileExtensionType.ZIP)
            {
                throw new Exception("Only CSV or ZIP files are supported as error reports.");
            }
            if (fileExtensionType == FileExtensionType.ZIP)
            {
                // The ZIP bytes are replaced by the output of UnzipContent, and parsing then
                // continues as for CSV.
                errorsReport = ZipArchivingManager.UnzipContent(errorsReport);
            }
            var worksheet        = new SpreadsheetManager().GetWorksheet(errorsReport);
            // Column indices come from WorksheetColumnMap by header name, using the six header
            // constants above, not from fixed positions.
            var columnMap = new WorksheetColumnMap(worksheet);
            var validationErrors   = new ValidationErrorsCollection();
            // Starts at 1 because row 0 is treated as the header row.
            for (int rowIndex = 1; rowIndex < worksheet.Rows.Count; rowIndex++)
            {
                var row = worksheet.Rows[rowIndex];
                // A missing rule id becomes "0", and an unrecognised Type gives Unknown. Cells
                // that are not strings reach ToErrorType and Clear as null. Field Value is passed
                // as the raw cell value.
                validationErrors.AddError(new ValidationErrorMessage
                    (
                    row.Cells[columnMap.GetColumnIndex(CSV_COLUMN_HEADER_RULE_ID, 1)].Value.ToStringOrDefault() ?? "0",
                    (row.Cells[columnMap.GetColumnIndex(CSV_COLUMN_HEADER_TYPE,1)].Value as string).ToErrorType(),
                    (row.Cells[columnMap.GetColumnIndex(ERROR_TEXT,1)].Value as string).Clear(),
                    (row.Cells[columnMap.GetColumnIndex(OBJECT_NAME,1)].Value as string).Clear(),
                    (row.Cells[columnMap.GetColumnIndex(HAAD_FIELD,1)].Value as string).Clear(),
                    row.Cells[columnMap.GetColumnIndex(FIELD_VALUE,1)].Value
                    ));
            }
            // Null, not an empty collection, is returned when there are no data rows. Callers
            // therefore see null both for null input and for a header-only report.
            return validationErrors.ValidationErrors.IsNullOrEmpty() ? null : validationErrors;
        }

    }
}
