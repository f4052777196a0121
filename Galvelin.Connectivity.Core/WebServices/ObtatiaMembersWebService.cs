/*
 * Uploads a member registration file through a generated SOAP client, choosing the endpoint per
 * environment from a fixed table. InitializeSoapProxyClient builds the binding and proxy from
 * ServiceUrl, the security mode and Timeout, so it must run after the URL is set and before
 * UploadTransaction. The upload sends LoginName, Password and the bytes through InvokeWebRequest
 * for retries, maps the reply into an ObtatiaMembersUploadResponse, and aborts the proxy if an
 * exception escapes.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using log4net.Core;
using Galvelin.Common.Extensions;
using Galvelin.Connect;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Common.Extensions;
using ObtatiaMembersWebServiceClient = Galvelin.Connectivity.Core.ObtatiaMembersWebServiceClient;
using Galvelin.Connectivity.Core.WebServices.Static;
using Galvelin.Connectivity.Core.Entities;


namespace Galvelin.Connectivity.Core.WebServices
{
    internal class ObtatiaMembersWebService : BasePostOfficeWebService, IObtatiaMembersWebService
    {
        #region "Fields"
        private ObtatiaMembersWebServiceClient.MemberRegistrationClient _webServiceClient;
        private const string PRODUCTION_URL = "https://mr.eclaimlink.ae/MemberRegistration.svc/basic";
        private const string PTE_URL = "http://potest-members.example/memberregistration.svc";
        /// <summary>
        /// Five environments map to only two endpoints, so changing one URL constant affects every
        /// environment that shares it.
        /// </summary>
        private static readonly IDictionary<PostOfficeEnvironmentTypeEnum, string> _urls =
            new Dictionary<PostOfficeEnvironmentTypeEnum, string>()
            {
                { PostOfficeEnvironmentTypeEnum.Prd, PRODUCTION_URL },
                { PostOfficeEnvironmentTypeEnum.Pte, PTE_URL },
                // The OBTATIA environments logins are made with (Galvelin.Connectivity.Common's sets): production or test.
                { PostOfficeEnvironmentTypeEnum.ObtatiaProduction, PRODUCTION_URL },
                { PostOfficeEnvironmentTypeEnum.ObtatiaUat, PTE_URL },
                { PostOfficeEnvironmentTypeEnum.ObtatiaDevelopment, PTE_URL }
            };
        protected override IDictionary<PostOfficeEnvironmentTypeEnum, string> PredefinedUrls
        {
            get { return _urls; }
        }
        #endregion

        #region "Constructors"
        public ObtatiaMembersWebService(IWebServiceSettings webServiceSettings, BasicHttpSecurityMode securityMode) :
            base(webServiceSettings, securityMode)
        {

        }
        #endregion

        public override void InitializeSoapProxyClient()
        {
            "Get HTTP binding or SOAP proxy client".ToLog(Level.Debug);
            var httpBinding = HttpBindingHelper.GetDefaultHttpBinding() as BasicHttpBinding;
            // The security mode given to the constructor is applied to the binding for this
            // particular URL.
            HttpBindingHelper.UpdateSecurityMode(httpBinding, ServiceUrl, HttpSecurityMode);
            "Instantiate client proxy object for OBTATIA member web service".ToLog(Level.Debug);
            _webServiceClient = new ObtatiaMembersWebServiceClient.MemberRegistrationClient(httpBinding, new EndpointAddress(ServiceUrl));
            $"Set operation timeout operation for OBTATIA Members WebService -> {Timeout} milliseconds".ToLog(Level.Debug);
            // Every call through this proxy inherits this timeout, so Timeout must be set before
            // this method runs.
            _webServiceClient.InnerChannel.OperationTimeout = Timeout;
        }

        public ObtatiaMembersUploadResponse UploadTransaction(byte[] fileContent)
        {
            $"Upload transaction request (has count of bytes)-> {fileContent?.Length ?? 0}".ToLog(Level.Debug);

            fileContent.ThrowIfNull();
            try
            {
                return InvokeWebRequest(() =>
                {
                    var uploadResponse = _webServiceClient.UploadMemberRegistration(LoginName, Password, fileContent);
                    // A faulted WCF channel throws on Close, so the proxy is only closed when it
                    // is not faulted.
                    if (_webServiceClient.State != CommunicationState.Faulted)
                    {
                        _webServiceClient.Close();
                    }
                    // The numeric Result is cast straight to ShafafiyaReplyCodeEnum, so a value
                    // with no defined member passes through as an unnamed enum value.
                    return new ObtatiaMembersUploadResponse((ShafafiyaReplyCodeEnum)uploadResponse.Result, uploadResponse.FileId, uploadResponse.ErrorReport, uploadResponse.ErrorMessage);
                });
            }
            catch (Exception exception)
            {
                "Abort UploadMemberRegistration request as an exception has thrown.".ToLog(Level.Error);
                // Reached only when InvokeWebRequest rethrows, that is for errors other than
                // communication or timeout failures; exhausted retries return a failure reply and
                // never come here.
                _webServiceClient.Abort();
                $"WebService is not available. Description: {exception}".ToLog(Level.Error);
                throw;
            }
        }
    }
}
