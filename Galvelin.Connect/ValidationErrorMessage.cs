/*
 * A message is built either with a rule id and severity and then filled through the With* methods,
 * or through the longer constructors. Those chain to the short one and call WithDescription and
 * WithOwner. Only WithReference sets the reference fields, so they stay null unless it is called.
 * Property values are kept as object, so a value of any type can be recorded.
 */
namespace Galvelin.Connect
{
    /// <summary>
    /// One validation finding: the rule, its severity, and the object (and optionally a referenced
    /// object) it was found on. The With* methods fill it fluently and return the same instance.
    /// </summary>
    public class ValidationErrorMessage
    {
        public ErrorTypeEnum ErrorType { get; set; }
        public string ValidationRuleId { get; set; }
        public string ErrorDescription { get; set; }
        public string Title { get; set; }
        public string OwnerObjectName { get; set; }
        public string OwnerObjectPropertyName { get; set; }
        public object OwnerObjectPropertyValue { get; set; }
        public string ReferenceObjectName { get; set; }
        public string ReferenceObjectPropertyName { get; set; }
        public object ReferenceObjectPropertyValue { get; set; }

        /// <summary>
        /// Every other constructor chains to this one; description, owner, reference and title stay
        /// null until set.
        /// </summary>
        public ValidationErrorMessage(string validationRuleId, ErrorTypeEnum errorType)
        {
            this.ValidationRuleId = validationRuleId;
            this.ErrorType = errorType;
        }

        public ValidationErrorMessage(string validationRuleId, ErrorTypeEnum errorType, string errorDescription, string ownerObjectName, string ownerObjectPropertyName, object ownerObjectPropertyValue)
            : this(validationRuleId, errorType)
        {
            // Sets the description before the owner. Both calls return this, so they chain on the
            // one instance.
            this.WithDescription(errorDescription).WithOwner(ownerObjectName, ownerObjectPropertyName, ownerObjectPropertyValue);
        }

        /// <summary>
        /// For findings that no rule raised (e.g. a schema error); the title names the check.
        /// </summary>
        public ValidationErrorMessage(ErrorTypeEnum errorType, string errorDescription, string ownerObjectName, string ownerObjectPropertyName, object ownerObjectPropertyValue, string title)
            : this(null, errorType, errorDescription, ownerObjectName, ownerObjectPropertyName, ownerObjectPropertyValue)
        {
            // Runs after the chained constructors, so ValidationRuleId stays null and the title is
            // the last field set.
            this.Title = title;
        }

        public ValidationErrorMessage WithDescription(string errorDescription)
        {
            this.ErrorDescription = errorDescription;
            return this;
        }

        public ValidationErrorMessage WithOwner(string objectName, string propertyName, object propertyValue)
        {
            this.OwnerObjectName = objectName;
            this.OwnerObjectPropertyName = propertyName;
            this.OwnerObjectPropertyValue = propertyValue;
            return this;
        }

        /// <summary>
        /// Each With* call overwrites the fields it sets, so a second WithReference replaces the
        /// first.
        /// </summary>
        public ValidationErrorMessage WithReference(string objectName, string propertyName, object propertyValue)
        {
            this.ReferenceObjectName = objectName;
            this.ReferenceObjectPropertyName = propertyName;
            this.ReferenceObjectPropertyValue = propertyValue;
            return this;
        }
    }
}
