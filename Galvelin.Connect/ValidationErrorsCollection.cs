/*
 * Gathers validation findings in a list, keeping the order of addition and any duplicates. It
 * answers whether any finding has Error or Warning severity; System and Unknown findings count for
 * neither.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galvelin.Connect
{
    public class ValidationErrorsCollection
    {
        public List<ValidationErrorMessage> ValidationErrors { get; set; }

        public ValidationErrorsCollection()
        {
            this.ValidationErrors = new List<ValidationErrorMessage>();
        }

        public void AddError(ValidationErrorMessage validationErrorMessage)
        {
            this.ValidationErrors.Add(validationErrorMessage);
        }

        public bool HasError()
        {
            // Any stops at the first match, and an empty list gives false.
            return this.ValidationErrors.Any(x => x.ErrorType == ErrorTypeEnum.Error);
        }

        public bool HasWarning()
        {
            return this.ValidationErrors.Any(x => x.ErrorType == ErrorTypeEnum.Warning);
        }
    }
}
