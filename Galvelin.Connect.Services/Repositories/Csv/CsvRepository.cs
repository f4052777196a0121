namespace Galvelin.Connect.Services.Repositories.Csv
{
    using System;
    using System.Linq;
    using System.Text;
    using Services;
    using Galvelin.Common.Extensions;
    using Galvelin.Common.Services.SpreadsheetService;
    using Galvelin.Common.Services.ZipArchivingService;
    using Galvelin.Common.Templates;

    /// <summary>
    /// Describes a set of methods used for importing and exporting validation errors using CSV file.
    /// </summary>
    [Obsolete("This class is obsolete. Please use ValidationReportCsvRepository instead.")]
    public static class CsvRepository
    {
        /// <summary>
        /// The default CSV entity name
        /// </summary>
        private const string DEFAULT_CSV_ENTITY_NAME = "Validation Report";

        /// <summary> 
        /// The error type field name
        /// </summary>
        private const string ERROR_TYPE = "Type";

        /// <summary>The rule identifier</summary>
        private const string RULE_ID = "RuleID";

        /// <summary> 
        /// The object name field name
        /// </summary>
        private const string OBJECT_NAME = "Object Name";

        /// <summary> 
        /// The field name field name
        /// </summary>
        private const string FIELD_NAME = "Field Name";

        /// <summary> 
        /// The field value field name
        /// </summary>
        private const string FIELD_VALUE = "Field Value";

        /// <summary> 
        /// The error text field name
        /// </summary>
        private const string ERROR_TEXT = "Error Text";

        /// <summary> 
        /// The reference field name
        /// </summary>
        private const string REF_OBJECT_NAME = "Reference Object Name";

        /// <summary>
        /// The reference field name
        /// </summary>
        private const string REF_FIELD_NAME = "Reference Field Name";

        /// <summary>
        /// The reference field value
        /// </summary>
        private const string REF_FIELD_VALUE = "Reference Field Value";

        /// <summary>
        /// Gets the CSV header.
        /// </summary>
        /// <returns>A CSV (comma separated values) header.</returns>
        public static string GetHeader()
        {
            // Column order here must match the field order written per row in GetCsvData; reading
            // back looks columns up by these names, so renaming one breaks import of older
            // reports.
            var headerValueArray = new[]
            {
                ERROR_TYPE, RULE_ID, OBJECT_NAME, FIELD_NAME, FIELD_VALUE, ERROR_TEXT, REF_OBJECT_NAME, REF_FIELD_NAME, REF_FIELD_VALUE
            };

            var headerValue = string.Join(",", headerValueArray);
            return headerValue;
        }

        /// <summary>
        /// Gets the CSV data.
        /// </summary>
        /// <param name="validationResult">The validation result.</param>
        /// <returns>CSV data content from the specified valid validation result.</returns>
        public static string GetCsvData(ValidationResult validationResult)
        {
            validationResult.ThrowIfNull("validationResult", "ValidationResult has not been provided!");

            var csvContent = new StringBuilder(GetHeader());
            // The header line is always written, so a result with no errors still yields a
            // one-line CSV.
            csvContent.AppendLine();

            // Rows are written only when an error or warning exists; otherwise the loop is skipped
            // and only the header remains.
            if (validationResult.ErrorCollection.HasError() || validationResult.ErrorCollection.HasWarning())
            {
                foreach (var error in validationResult.ErrorCollection.ValidationErrors)
                {
                    // Only value and description fields are wrapped in quotes so they may contain
                    // commas; the other fields are written as is and must not contain commas or
                    // they shift the columns on import.
                    csvContent.AppendLine(
                        $"{error.ErrorType}," +
                        error.ValidationRuleId + "," +
                        error.OwnerObjectName + "," +
                        error.OwnerObjectPropertyName + "," +
                        "\"" + EscapeCsvValue(error.OwnerObjectPropertyValue) + "\"," +
                        "\"" + EscapeCsvValue(error.ErrorDescription) + "\"," +
                        error.ReferenceObjectName + "," +
                        error.ReferenceObjectPropertyName + "," +
                        "\"" + EscapeCsvValue(error.ReferenceObjectPropertyValue) + "\""
                    );
                }
            }

            return csvContent.ToString();
        }

        /// <summary>
        /// Doubles any double-quote characters so the value can sit inside a quoted CSV field.
        /// </summary>
        /// <param name="value">The value to write.</param>
        /// <returns>The value text with quotes doubled.</returns>
        private static string EscapeCsvValue(object value)
        {
            return Convert.ToString(value)?.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Gets a CSV output containing the specified errors collection.
        /// </summary>
        /// <param name="validationResult">The validation result.</param>
        /// <param name="zipContent">if set to <c>true</c> [zip content].</param>
        /// <param name="entityNameInZipArchive">The entity name in zip archive.</param>
        /// <returns>A byte array containing the CSV content, zipped when requested.</returns>
        public static byte[] GetValidationReportAsCsv(ValidationResult validationResult, bool zipContent = false, string entityNameInZipArchive = null)
        {
            if (validationResult == null)
            {
                // A null result yields null, not an empty byte array, unlike GetCsvData which
                // throws on null.
                return null;
            }

            var csvContent = GetCsvData(validationResult);
            // The CSV is encoded as UTF-8 before optional zipping, so the archive entry holds the
            // same bytes as the plain export.
            var csvContentToByte = Encoding.UTF8.GetBytes(csvContent);

            if (zipContent)
            {
                if (string.IsNullOrWhiteSpace(entityNameInZipArchive))
                {
                    entityNameInZipArchive = DEFAULT_CSV_ENTITY_NAME;
                }

                // GetCsvFileName turns the entity name into the file name of the single entry
                // inside the archive; a blank name falls back to "Validation Report" first.
                entityNameInZipArchive = entityNameInZipArchive.GetCsvFileName();
                csvContentToByte = ZipArchivingManager.ZipContent(csvContentToByte, entityNameInZipArchive);
            }

            return csvContentToByte;
        }

        /// <summary>
        /// Gets validation errors collection if the applicable file has been imported.
        /// </summary>
        /// <param name="errorsReport">The exported file that contains validation errors.</param>
        /// <param name="fileExtensionType">Type of the file extension.</param>
        /// <returns>A list of loaded validation errors.</returns>
        public static ValidationErrorsCollection GetErrorsCollection(byte[] errorsReport, FileExtensionType fileExtensionType)
        {
            errorsReport.ThrowIfNull("errorsReport", "ErrorsReport has not been provided!");
            if ((fileExtensionType != FileExtensionType.Csv) &&
                (fileExtensionType != FileExtensionType.Zip))
            {
                throw new ArgumentException("Only CSV or ZIP files are supported as error reports.");
            }

            var errorsReportContent = errorsReport;
            if (fileExtensionType == FileExtensionType.Zip)
            {
                // A ZIP report is unpacked into the raw CSV bytes, which are then parsed exactly
                // like a plain CSV file.
                errorsReportContent = ZipArchivingManager.UnzipContent(errorsReport);
            }

            var validationResultExporterImporter = new SpreadsheetManager();
            var worksheet = validationResultExporterImporter.GetWorksheet(errorsReportContent);
            // Columns are found by header name, so reports with reordered columns still load.
            var worksheetColumnMap = new WorksheetColumnMap(worksheet);

            var validationErrorsCollection = new ValidationErrorsCollection();

            // Row 0 is the header, so reading starts at row 1.
            for (var rowItem = 1; rowItem < worksheet.Rows.Count; rowItem++)
            {
                var row = worksheet.Rows[rowItem];

                // A missing rule id cell becomes "0" rather than null.
                var ruleId = row.Cells[worksheetColumnMap.GetColumnIndex(RULE_ID)].Value.ToStringOrDefault() ?? "0";
                var errorType = (row.Cells[worksheetColumnMap.GetColumnIndex(ERROR_TYPE)].Value as string).ToErrorType();
                var errorDescription = (row.Cells[worksheetColumnMap.GetColumnIndex(ERROR_TEXT)].Value as string).Clear();
                var ownerObjectName = (row.Cells[worksheetColumnMap.GetColumnIndex(OBJECT_NAME)].Value as string).Clear();
                var ownerObjectPropertyName = (row.Cells[worksheetColumnMap.GetColumnIndex(FIELD_NAME)].Value as string).Clear();
                // Owner and reference values keep the cell's raw object value, not a cleared
                // string, so numbers and dates stay typed.
                var ownerObjectPropertyValue = row.Cells[worksheetColumnMap.GetColumnIndex(FIELD_VALUE)].Value;
                var referenceObjectName = (row.Cells[worksheetColumnMap.GetColumnIndex(REF_OBJECT_NAME)].Value as string).Clear();
                var referenceObjectPropertyName = (row.Cells[worksheetColumnMap.GetColumnIndex(REF_FIELD_NAME)].Value as string).Clear();
                var referenceObjectPropertyValue = row.Cells[worksheetColumnMap.GetColumnIndex(REF_FIELD_VALUE)].Value;

                validationErrorsCollection.AddError(
                    new ValidationErrorMessage(ruleId, errorType)
                        .WithDescription(errorDescription)
                        .WithOwner(ownerObjectName, ownerObjectPropertyName, ownerObjectPropertyValue)
                        .WithReference(referenceObjectName, referenceObjectPropertyName, referenceObjectPropertyValue));
            }

            // A report with no error rows returns null instead of an empty collection, so callers
            // must check for null.
            return validationErrorsCollection.ValidationErrors.IsNullOrEmpty() ? null : validationErrorsCollection;
        }
    }
}
