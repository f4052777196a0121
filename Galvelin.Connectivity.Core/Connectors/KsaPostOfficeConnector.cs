using System;
using System.Linq;
using System.Threading.Tasks;
using Galvelin.Common.Extensions;
using Galvelin.Connectivity.Common.Constants;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Core.WebServices;
using Galvelin.Connectivity.Settings;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents a connector which implements methods to different requests on WCF services exposed by Ksa Post Office.
    /// </summary>
    internal class KsaPostOfficeConnector : BasePostOfficeConnector, IKsaPostOfficeConnector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KsaPostOfficeConnector"/> class.
        /// </summary>
        /// <param name="connectivitySettings">Settings which should be used for connectivity with Ksa Post Office.</param>
        /// <param name="webServiceInitiator">A function to initiate web service instance.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="webServiceInitiator" /> is <code>null</code>.</exception>
        public KsaPostOfficeConnector(IConnectivitySettings connectivitySettings, Func<IPostOfficeWebService> webServiceInitiator) : base(connectivitySettings)
        {
            webServiceInitiator.ThrowIfNull("Web service initiator must be provided.");

            GetNewInstanceOfWebService = webServiceInitiator;
            // Restricts this connector to KSA logins.
            SupportedPostOfficeTypes = SupportedPostOfficeEnvironments.ByKsa;
        }

        /// <summary>
        /// Indicates to mark downloaded file as a downloaded file & to remove the transaction from database.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="fileId">A identifier of the transaction file to mark as downloaded.</param>
        /// <returns>Instance of the <see cref="BaseResponse" /> object.</returns>
        public override BaseResponse SetTransactionDownloaded(PostOfficeLogin login, string fileId)
        {
            // The KSA Post Office has no such operation, so this always returns UnexpectedError
            // without contacting the service; the arguments are ignored, even when null.
            return new BaseResponse(ShafafiyaReplyCodeEnum.UnexpectedError, "KSA connector does not support method to set transaction as downloaded.");
        }

        /// <summary>
        /// Asynchronously indicates to mark downloaded file as a downloaded file & to remove the transaction from database.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="fileId">A identifier of the transaction file to mark as downloaded.</param>
        /// <returns>Instance of the <see cref="BaseResponse" /> object.</returns>
        public override Task<BaseResponse> SetTransactionDownloadedAsync(PostOfficeLogin login, string fileId)
        {
            // Completes synchronously because no remote call is made.
            return Task.FromResult(SetTransactionDownloaded(login, fileId));
        }
    }
}
