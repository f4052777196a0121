/*
 * Holds the rule, owner, reference and description columns of ValidationErrorMessage, plus file
 * name, transaction type and an additional reference. Every value is a string, so the error type
 * is text rather than ErrorTypeEnum and property values are not objects.
 */
namespace Galvelin.Connect
{
    /// <summary>
    /// One line of a post office validation report, all columns as text.
    /// </summary>
    public class UploadValidationErrorMessage
    {
        public string FileName { get; set; }
        public string TransactionType { get; set; }
        public string ErrorType { get; set; }
        public string ValidationRuleId { get; set; }
        public string OwnerObjectName { get; set; }
        public string OwnerObjectPropertyName { get; set; }
        public string OwnerObjectPropertyValue { get; set; }
        public string ReferenceObjectName { get; set; }
        public string ReferenceObjectPropertyName { get; set; }
        public string ReferenceObjectPropertyValue { get; set; }
        public string AdditionalReference { get; set; }
        public string ErrorDescription { get; set; }
    }
}
