/*
 * Turns a collection of validation errors into a CSV report, one row per error under a fixed
 * header. It encodes the report as UTF-8 and returns it zipped as a single entry named
 * ErrorReport.csv.
 */
using System.Text;
using Galvelin.Connect;
using Galvelin.Connect.Services;
using Galvelin.Common.Services.ZipArchivingService;

namespace Wolverine.Extensions
{
    public static class ValidationErrorCollectionExtensions
    {
        #region Methods

        public static byte[] GenerateValidationReport(this ValidationErrorsCollection validationErrorCollection)
        {
            var csvBuilder = new StringBuilder();
            // Each row writes "Schema Validation" in the Transaction column and leaves Additional
            // Reference empty, so all eight columns stay aligned with this header.
            csvBuilder.AppendLine("Transaction,Type,RuleID,Object Name,Field,Field Value,Additional Reference,Error Text");

            // The description is always quoted; other fields are quoted when they contain a comma,
            // quote or line break. Inner quotes are doubled.
            foreach (var item in validationErrorCollection.ValidationErrors)
                csvBuilder.AppendLine($"Schema Validation,{EscapeCsv(item.ErrorType.ToErrorTypeAsString())},{EscapeCsv(item.ValidationRuleId)},{EscapeCsv(item.OwnerObjectName)},{EscapeCsv(item.OwnerObjectPropertyName)},{EscapeCsv($"{item.OwnerObjectPropertyValue}")},,\"{item.ErrorDescription?.Replace("\"", "\"\"")}\"");

            var content = Encoding.UTF8.GetBytes(csvBuilder.ToString());
            var zipContent = ZipArchivingManager.ZipContent(content, "ErrorReport.csv");
            return zipContent;
        }

        private static string EscapeCsv(string value)
        {
            // Null and empty values come back unchanged, and interpolation writes null as nothing.
            // Example: a,"b" becomes "a,""b""".
            if (string.IsNullOrEmpty(value) || value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
        #endregion
    }
}
