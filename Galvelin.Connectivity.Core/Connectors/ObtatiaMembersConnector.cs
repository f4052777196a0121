/*
 * Uploads a transaction file to the OBTATIA Members web service for a given Post Office login, and
 * reports the input, reply and environment problems it checks as response objects with a reply
 * code instead of exceptions. The constructor stores the service factory in the base class and
 * limits accepted environments to the OBTATIA set. UploadTransaction validates its arguments,
 * obtains a service through the inherited login-based InitializeWebService and calls it. The async
 * form runs that same method through InvokeRequestAsync, so both paths share the same checks.
 */
namespace Galvelin.Connectivity.Core.Connectors
{
    using System;
    using System.Threading.Tasks;

    using Galvelin.Common.Extensions;
    using Galvelin.Connectivity.Common.Constants;
    using Galvelin.Connectivity.Common.Entities;
    using Galvelin.Connectivity.Common.Extensions;
    using Galvelin.Connectivity.Core.Entities;
    using Galvelin.Connectivity.Core.Exceptions;
    using Galvelin.Connectivity.Core.WebServices;
    using Galvelin.Connectivity.Settings;

    using log4net.Core;

    /// <summary>
    /// The implementation of connector to the OBTATIA Members services.
    /// </summary>
    internal class ObtatiaMembersConnector : PostOfficeLoginDependentConnector<IObtatiaMembersWebService>, IObtatiaMembersConnector
    {
        private const string ERROR_FILE_CONTENT_IS_NULL = "File Content is null.";
        private const string ERROR_LOGIN_IS_NULL = "Login is null.";
        private const string ERROR_RESPONSE_WITH_UNEXPECTED_RESULT = "Uexpected responce from the Post Office web service. Refer to log files for more technical details.";

        public ObtatiaMembersConnector(IConnectivitySettings connectivitySettings, Func<IObtatiaMembersWebService> webServiceInitiator)
               : base(connectivitySettings)
        {
            webServiceInitiator.ThrowIfNull("Web service initiator must be provided.", null);

            // Set this before any upload, since the base WebServiceParams invokes this factory and
            // fails if it is null.
            this.GetNewInstanceOfWebService = webServiceInitiator;

            // Limits this connector to OBTATIA environments for login checks.
            this.SupportedPostOfficeTypes = SupportedPostOfficeEnvironments.ByObtatia;
        }

        public ObtatiaMembersUploadResponse UploadTransaction(
            PostOfficeLogin login, byte[] fileContent)
        {
            $"Start transaction file uploading".ToLog(Level.Debug);
            $"Login provided: {login != null}".ToLog(Level.Debug);

            // The login is checked first, so when both arguments are null the reply names the
            // login; an empty byte array passes the content check.
            if (login == null)
            {
                "Login is null!".ToLog(Level.Error);
                return new ObtatiaMembersUploadResponse(
                   ShafafiyaReplyCodeEnum.WrongParameter,
                   errorMessage: ERROR_LOGIN_IS_NULL);
            }

            if (fileContent == null)
            {
                "File content is null!".ToLog(Level.Error);
                return new ObtatiaMembersUploadResponse(
                    ShafafiyaReplyCodeEnum.WrongParameter,
                    errorMessage: ERROR_FILE_CONTENT_IS_NULL);
            }

            "Make an upload request to OBTATIA Members service...".ToLog(Level.Debug);

            try
            {
                "Get web service instance to communicate with the source of information.".ToLog(Level.Debug);
                var service = this.InitializeWebService(login);

                "Make a request to OBTATIA member the source of information".ToLog(Level.Debug);

                // A null reply from the service becomes UnexpectedError rather than a null return.
                return service.UploadTransaction(fileContent) ??
                    new ObtatiaMembersUploadResponse(
                        ShafafiyaReplyCodeEnum.UnexpectedError, 
                        errorMessage: ERROR_RESPONSE_WITH_UNEXPECTED_RESULT);
            }
            catch (ExpectedPostOfficeTypeException e)
            {
                $"Caught an exception while creating a new instance of a OBTATIA Members web service: \n {e}".ToLog(Level.Error);

                // Only this exception type is turned into a reply; any other exception leaves the
                // method, or faults the task in the async form.
                return new ObtatiaMembersUploadResponse(
                    ShafafiyaReplyCodeEnum.WrongParameter,
                    errorMessage: "Post Office Type is not related to OBTATIA environment.");
            }
        }
        
        public Task<ObtatiaMembersUploadResponse> UploadTransactionAsync(PostOfficeLogin login, byte[] fileContent)
        {
            // The lambda captures the array reference, so changes made to fileContent before the
            // pooled call runs are seen by the upload.
            return this.InvokeRequestAsync(
                () => this.UploadTransaction(login, fileContent));
        }
    }
}
