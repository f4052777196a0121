using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Entities;

namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// Represents the DoH personal profile web service.
    /// </summary>
    public interface IPersonalProfileWebService : IAuthWebService<PersonalProfileLogin>, ISoapService
    {
        /// <summary>
        /// Gets the personal profile details of a person.
        /// </summary>
        PersonalProfileResponse GetPersonalProfileDetails(PersonalProfileRequest request);
    }
}
