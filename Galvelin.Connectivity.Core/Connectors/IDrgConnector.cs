using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Entities;
using System.Threading.Tasks;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents the DRG post office connectivity.
    /// </summary>
    public interface IDrgConnector
    {
        /// <summary>
        /// Adds a DRG to an e-claim file.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="requestSettings">A parameters which should be used when request the web service.</param>
        /// <returns>Instance of the <see cref="AddDrgResponse" /> object.</returns>
        AddDrgResponse AddDrgToEClaim(PostOfficeLogin login, AddDrgRequest requestSettings);

        /// <summary>
        /// Asynchronously adds a DRG to an e-claim file.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="requestSettings">A parameters which should be used when request the web service.</param>
        /// <returns>Instance of the <see cref="AddDrgResponse" /> object.</returns>
        Task<AddDrgResponse> AddDrgToEClaimAsync(PostOfficeLogin login, AddDrgRequest requestSettings);
    }
}
