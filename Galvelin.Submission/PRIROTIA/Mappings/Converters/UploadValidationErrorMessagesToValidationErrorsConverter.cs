/*
 * AutoMapper type converter that turns a list of upload validation messages into a
 * ValidationErrorsCollection, making one AddError call per message in list order.
 */
using AutoMapper;
using Galvelin.Connect;
using System.Collections.Generic;
using Galvelin.Connect.Services;

namespace Galvelin.Submission.PRIROTIA.Mappings.Converters
{
    public class UploadValidationErrorMessagesToValidationErrorsConverter : ITypeConverter<IList<UploadValidationErrorMessage>, ValidationErrorsCollection>
    {
        public ValidationErrorsCollection Convert(IList<UploadValidationErrorMessage> source, ValidationErrorsCollection destination, ResolutionContext context)
        {
            var sourceValidationMessages = source;
            // A null source maps to null, not to an empty collection. An empty list gives an empty
            // collection.
            if (sourceValidationMessages == null)
                return null;
            var validationErrorsCollection = new ValidationErrorsCollection();

            foreach (var sourceValidationMessage in sourceValidationMessages)
            {
                // ErrorType is converted to ErrorTypeEnum through ToEnum, while the rule id,
                // description, owner object name, property name and property value pass through
                // unchanged.
                validationErrorsCollection.AddError(new ValidationErrorMessage(sourceValidationMessage.ValidationRuleId, sourceValidationMessage.ErrorType.ToEnum<ErrorTypeEnum>(), sourceValidationMessage.ErrorDescription, sourceValidationMessage.OwnerObjectName, sourceValidationMessage.OwnerObjectPropertyName, sourceValidationMessage.OwnerObjectPropertyValue));
            }
            return validationErrorsCollection;
        }
    }
}
