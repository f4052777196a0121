using Galvelin.Common.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Common.Constants;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Core.Exceptions;
using Galvelin.Connectivity.Core.WebServices;
using Galvelin.Connectivity.Settings;
using log4net.Core;
using System;
using System.Threading.Tasks;
using static Galvelin.Connectivity.Common.Extensions.LoggerExtensions;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents a connector which implements methods to different requests on WCF services exposed by DOH Post Office.
    /// </summary>
    internal class DohPostOfficeConnector : BasePostOfficeConnector, IDohPostOfficeConnector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DohPostOfficeConnector"/> class.
        /// </summary>
        /// <param name="connectivitySettings">Settings which should be used for connectivity with Doh Post Office.</param>
        /// <param name="webServiceInitiator">A function to initiate web service instance.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="webServiceInitiator" /> is <code>null</code>.</exception>
        public DohPostOfficeConnector(IConnectivitySettings connectivitySettings, Func<IPostOfficeWebService> webServiceInitiator) : base(connectivitySettings)
        {
            webServiceInitiator.ThrowIfNull("Web service initiator must be provided.");

            GetNewInstanceOfWebService = webServiceInitiator;
            // Restricts this connector to DOH logins; InitializeWebService rejects any other
            // environment with ExpectedPostOfficeTypeException.
            SupportedPostOfficeTypes = SupportedPostOfficeEnvironments.ByDoh;
        }

        /// <summary>
        /// Adds a DRG to an e-claim file.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="requestSettings">A parameters which should be used when request the web service.</param>
        /// <returns>Instance of the <see cref="AddDrgResponse" /> object.</returns>
        public virtual AddDrgResponse AddDrgToEClaim(PostOfficeLogin login, AddDrgRequest requestSettings)
        {
            LoggerExtensions.ToLog("Start adding DRG to an e-claim file");
            LoggerExtensions.ToLogWithSerialization("Login : {0}", Level.Debug, login);
            LoggerExtensions.ToLogWithSerialization("RequestSettings : {0}", Level.Debug, requestSettings);

            // Null inputs are reported as WrongParameter responses instead of exceptions, so
            // callers check the reply code rather than catching.
            if (login == null)
            {
                LoggerExtensions.ToLog("Login is null!", Level.Error);

                return new AddDrgResponse(ShafafiyaReplyCodeEnum.WrongParameter, ERROR_LOGIN_IS_NULL);
            }

            if (requestSettings == null)
            {
                LoggerExtensions.ToLog("Add DRG request is null!", Level.Error);

                return new AddDrgResponse(ShafafiyaReplyCodeEnum.WrongParameter, ERROR_REQUEST_SETTINGS_IS_NULL);
            }

            LoggerExtensions.ToLog("Make a DRG request to Web Service...", Level.Debug);

            try
            {
                LoggerExtensions.ToLog("WebService method to add DRG to an e-claim file is executing.", Level.Debug);

                // A null reply from the web service is mapped to UnexpectedError so callers always
                // get a response object, never null.
                return InitializeWebService(login).AddDrgToEClaim(requestSettings) ?? new AddDrgResponse(ShafafiyaReplyCodeEnum.UnexpectedError, ERROR_RESPONSE_WITH_UNEXPECTED_RESULT);
            }
            catch (ExpectedPostOfficeTypeException ex)
            {
                LoggerExtensions.ToLog($"Caught an exception while creating a new instance of a web service: \n {ex}", Level.Error);

                return new AddDrgResponse(ShafafiyaReplyCodeEnum.WrongParameter, "Login Post Office Type is not related to expected PostOffice environment.");
            }
        }

        /// <summary>
        /// Asynchronously adds a DRG to an e-claim file.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="requestSettings">A parameters which should be used when request the web service.</param>
        /// <returns>Instance of the <see cref="AddDrgResponse" /> object.</returns>
        public virtual Task<AddDrgResponse> AddDrgToEClaimAsync(PostOfficeLogin login, AddDrgRequest requestSettings)
        {
            // Runs the synchronous call through InvokeRequestAsync, so the null checks and the
            // error mapping are the same as in the synchronous method.
            return InvokeRequestAsync(() => AddDrgToEClaim(login, requestSettings));
        }
    }
}
