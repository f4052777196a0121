using Galvelin.Connect;
using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents the Personal Profile web service methods.
    /// </summary>
    public interface IPersonalProfileConnector : IConnector
    {
        /// <summary>
        /// Gets a response from the Personal Profile service based on the search settings.
        /// </summary>
        /// <param name="login">A <see cref="PersonalProfileLogin" /> object containing information to login to the Personal Profile service.</param>
        /// <param name="request">A <see cref="PersonalProfileRequest" /> object containing search settings.</param>
        /// <returns>Instance of response object <see cref="PersonalProfileResponse" />.</returns>
        PersonalProfileResponse GetPersonalProfileDetails(PersonalProfileLogin login, PersonalProfileRequest request);

        /// <summary>
        /// Gets a response from the Personal Profile service based on the original root object data of the member.
        /// </summary>
        /// <param name="login">A <see cref="PersonalProfileLogin" /> object which should be used to make a request to web service.</param>
        /// <param name="originalRootObject">Root object data of the member.</param>
        /// <returns>Instance of <see cref="PersonalProfileData" />.</returns>
        PersonalProfileData GetPersonalProfileDetails(PersonalProfileLogin login, DohRootObject originalRootObject);

        /// <summary>
        /// Gets a responses from the Personal Profile service based on the original collection of root objects.
        /// </summary>
        /// <param name="login">A <see cref="PersonalProfileLogin" /> object which should be used to make a requests to web service.</param>
        /// <param name="originalRootObjects">Collection of root objects.</param>
        /// <param name="maxDegreeOfParallelism">Max degree of parallelism used to make requests (total requests per once).</param>
        /// <returns>Instance of <see cref="PersonalProfileDataBatch" />.</returns>
        /// <remarks>Pay attention that processed data can be over 30+ Mb of memory. If processing big amount of data - please call GC.Collect() or any implemented method in your code.</remarks>
        PersonalProfileDataBatch GetPersonalProfileDetails(PersonalProfileLogin login, IList<DohRootObject> originalRootObjects, int maxDegreeOfParallelism = 1);

        /// <summary>
        /// Gets a responses from the Personal Profile service based on the original transaction from DOH.
        /// </summary>
        /// <param name="login">A <see cref="PersonalProfileLogin" /> object which should be used to make a requests to web service.</param>
        /// <param name="originalTransaction"><see cref="DohPostOfficeTransaction"/> transaction.</param>
        /// <param name="maxDegreeOfParallelism">Max degree of parallelism used to make requests (total requests per once).</param>
        /// <returns>Instance of <see cref="PersonalProfileTransactionData" />.</returns>
        /// <remarks>Pay attention that processed data can be over 30+ Mb of memory. If processing big amount of data - please call GC.Collect() or any implemented method in your code.</remarks>
        PersonalProfileTransactionData GetPersonalProfileDetails(PersonalProfileLogin login, DohPostOfficeTransaction originalTransaction, int maxDegreeOfParallelism = 1);

        /// <summary>
        /// Asynchronously gets a response from the Personal Profile service based on the search settings.
        /// </summary>
        /// <param name="login">A <see cref="PersonalProfileLogin" /> object containing information to login to the Personal Profile service.</param>
        /// <param name="request">A <see cref="PersonalProfileRequest" /> object containing search settings.</param>
        /// <returns>Instance of response object <see cref="PersonalProfileResponse" />.</returns>
        Task<PersonalProfileResponse> GetPersonalProfileDetailsAsync(PersonalProfileLogin login, PersonalProfileRequest request);

        /// <summary>
        /// Asynchronously gets a response from the Personal Profile service based on the original root object data of the member.
        /// </summary>
        /// <param name="login">A <see cref="PersonalProfileLogin" /> object which should be used to make a request to web service.</param>
        /// <param name="originalRootObject">Root object data of the member.</param>
        /// <returns>Instance of <see cref="PersonalProfileData" />.</returns>
        Task<PersonalProfileData> GetPersonalProfileDetailsAsync(PersonalProfileLogin login, DohRootObject originalRootObject);

        /// <summary>
        /// Asynchronously gets a responses from the Personal Profile service based on the original collection of root objects.
        /// </summary>
        /// <param name="login">A <see cref="PersonalProfileLogin" /> object which should be used to make a requests to web service.</param>
        /// <param name="originalRootObjects">Collection of root objects.</param>
        /// <returns>Instance of <see cref="PersonalProfileDataBatch" />.</returns>
        /// <remarks>Pay attention that processed data can be over 30+ Mb of memory. If processing big amount of data - please call GC.Collect() or any implemented method in your code.</remarks>
        Task<PersonalProfileDataBatch> GetPersonalProfileDetailsAsync(PersonalProfileLogin login, IList<DohRootObject> originalRootObjects);

        /// <summary>
        /// Gets a responses from the Personal Profile service based on the original transaction from DOH.
        /// </summary>
        /// <param name="login">A <see cref="PersonalProfileLogin" /> object which should be used to make a requests to web service.</param>
        /// <param name="originalTransaction">Transaction from DOH.</param>
        /// <returns>Instance of <see cref="PersonalProfileTransactionData" />.</returns>
        /// <remarks>Pay attention that processed data can be over 30+ Mb of memory. If processing big amount of data - please call GC.Collect() or any implemented method in your code.</remarks>
        Task<PersonalProfileTransactionData> GetPersonalProfileDetailsAsync(PersonalProfileLogin login, DohPostOfficeTransaction originalTransaction);

        /// <summary>
        /// Clears a local cache of requests.
        /// </summary>
        void ClearCache();
    }
}
