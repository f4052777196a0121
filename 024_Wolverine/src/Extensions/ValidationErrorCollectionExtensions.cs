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
            csvBuilder.AppendLine("Transaction,Type,RuleID,Object Name,Field,Field Value,Additional Reference,Error Text");

            // Only the description is quoted, and inner quotes are not doubled. A comma in any
            // other field shifts the columns.
            foreach (var item in validationErrorCollection.ValidationErrors)
                csvBuilder.AppendLine($"Schema Validation,{item.ErrorType.ToErrorTypeAsString()},{item.ValidationRuleId},{item.OwnerObjectName},{item.OwnerObjectPropertyName},{item.OwnerObjectPropertyValue},,\"{item.ErrorDescription}\"");

            var content = Encoding.UTF8.GetBytes(csvBuilder.ToString());
            // The CSV is zipped as the single entry ErrorReport.csv.
            var zipContent = ZipArchivingManager.ZipContent(content, "ErrorReport.csv");
            return zipContent;
        }
        #endregion
    }
}
