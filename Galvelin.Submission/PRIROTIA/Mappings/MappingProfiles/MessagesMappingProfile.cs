/*
 * AutoMapper profile that sends every mapping from IList<UploadValidationErrorMessage> to
 * ValidationErrorsCollection through UploadValidationErrorMessagesToValidationErrorsConverter,
 * which builds the collection itself.
 */
using AutoMapper;
using Galvelin.Submission.PRIROTIA.Mappings.Converters;
using Galvelin.Connect;

namespace Galvelin.Submission.PRIROTIA.Mappings.MappingProfiles
{
    public class MessagesMappingProfile : Profile
    {
        public MessagesMappingProfile()
        {
            CreateMap<System.Collections.Generic.IList<UploadValidationErrorMessage>, ValidationErrorsCollection>()
                .ConvertUsing<UploadValidationErrorMessagesToValidationErrorsConverter>();
        }
    }
}
