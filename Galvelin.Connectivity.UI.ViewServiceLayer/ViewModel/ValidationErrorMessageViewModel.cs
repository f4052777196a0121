namespace Galvelin.Connectivity.UI.ViewServiceLayer.ViewModel
{
    /// <summary>
    /// ViewModel which is used by presenter to provide data for the validation report view to render it.
    /// </summary>
    public class ValidationErrorMessageViewModel
    {
        /// <summary>The report file name.</summary>
        public string FileName { get; set; }

        /// <summary>The name of transaction type.</summary>
        public string TransactionType { get; set; }

        /// <summary>Error type.</summary>
        public string ErrorType { get; set; }

        /// <summary>
        /// Allow to detect which rule caused a particular error.
        /// </summary>
        public int? ValidationRuleId { get; set; }

        /// <summary>The name of the owner object for the error.</summary>
        public string OwnerObjectName { get; set; }

        /// <summary>
        /// Property and value on the owner object that the error points at.
        /// </summary>
        public string OwnerObjectPropertyName { get; set; }
        public string OwnerObjectPropertyValue { get; set; }
        public string ReferenceObjectName { get; set; }
        /// <summary>
        /// Name and value of the referenced item on the reference object, if the error names one.
        /// </summary>
        public string ReferenceName { get; set; }
        public string ReferenceValue { get; set; }
        public string AdditionalReference { get; set; }

        /// <summary>ErrorDescription.</summary>
        public string ErrorDescription { get; set; }
    }
}
