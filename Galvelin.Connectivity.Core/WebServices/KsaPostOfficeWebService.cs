/*
 * Wraps the KSA claim-exchange SOAP service behind IPostOfficeWebService, with the endpoint chosen
 * from an environment table that the base class reads through PredefinedUrls.
 * InitializeSoapProxyClient builds the binding and proxy into _webServiceClient, which every
 * request method then uses. Each request runs inside InvokeWebRequest, passes the base class
 * LoginName and Password, closes the channel unless it is faulted, and casts the numeric reply
 * code into a ShafafiyaReplyCodeEnum response. On any exception the proxy is aborted and the error
 * logged; search rethrows the exception as it is, while upload and download wrap it in
 * WebServiceException. SetTransactionDownloaded and AddDrgToEClaim throw NotSupportedException on
 * every call.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Core.Exceptions;
using Galvelin.Connectivity.Core.KsaWebService;
using Galvelin.Connectivity.Core.Parsers;
using Galvelin.Connectivity.Core.WebServices.Static;
using Galvelin.Connectivity.Settings;
using log4net.Core;

namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// Client for the KSA claim-exchange SOAP service; mirrors the DoH v3 client except for upload
    /// outputs and the unsupported calls.
    /// </summary>
    internal class KsaPostOfficeWebService : BasePostOfficeWebService, IPostOfficeWebService
    {
        #region Constants

        private static readonly string PRODUCTION_URL = "https://abm.moh.gov.sa/api/webservices.asmx";
        private static readonly string PTE_URL = "https://abmtest.moh.gov.sa/api/webservices.asmx";
        /// <summary>
        /// This test entry uses plain http, and InitializeSoapProxyClient passes the resolved URL
        /// together with HttpSecurityMode to UpdateSecurityMode, so the scheme reaches the binding
        /// setup.
        /// </summary>
        private static readonly string GALVELIN_TEST_URL = "http://vro-test.connect-staging.example/api/webservices.asmx";

        #endregion

        #region Properties

        /// <summary>
        /// Only KSA environment keys are mapped; a DoH environment key resolves no URL here.
        /// </summary>
        private static readonly IDictionary<PostOfficeEnvironmentTypeEnum, string> _urls = new Dictionary<PostOfficeEnvironmentTypeEnum, string>
        {
            { PostOfficeEnvironmentTypeEnum.KsaProduction, PRODUCTION_URL },
            { PostOfficeEnvironmentTypeEnum.KsaPte, PTE_URL },
            { PostOfficeEnvironmentTypeEnum.KsaGalveLinPte, GALVELIN_TEST_URL },
            // The KSA environments logins are made with (Galvelin.Connectivity.Common's sets): production or test.
            { PostOfficeEnvironmentTypeEnum.KsaCitcProduction, PRODUCTION_URL },
            { PostOfficeEnvironmentTypeEnum.KsaUatSama, PTE_URL },
            { PostOfficeEnvironmentTypeEnum.KsaUatSlgHsb, PTE_URL },
            { PostOfficeEnvironmentTypeEnum.KsaUatSlgMoh, PTE_URL }
        };

        /// <summary>
        /// Overrides the base lookup, so this client's ServiceUrl is looked up in _urls by the
        /// configured environment.
        /// </summary>
        protected override IDictionary<PostOfficeEnvironmentTypeEnum, string> PredefinedUrls => _urls;

        /// <summary>
        /// Shared by all request methods; each InitializeSoapProxyClient call replaces it, and each
        /// request leaves it closed or aborted.
        /// </summary>
        private WebServicesSoapClient _webServiceClient;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Settings and security mode go straight to the base class and no proxy is created here,
        /// so _webServiceClient stays null until InitializeSoapProxyClient runs.
        /// </summary>
        public KsaPostOfficeWebService(IWebServiceSettings webServiceSettings, BasicHttpSecurityMode securityMode)
            : base(webServiceSettings, securityMode)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// KSA returns at most 500 records per search, half the DoH v3 limit, so paging must use
        /// this value.
        /// </summary>
        public int ExpectedSearchLimit => 500;

        #endregion

        #region Methods

        /// <summary>
        /// Must run before each request, since each successful call closes the proxy.
        /// </summary>
        public override void InitializeSoapProxyClient()
        {
            "Get HTTP binding or SOAP proxy client".ToLog(Level.Debug);
            // The as-cast gives null when the default binding is some other type, and that null is
            // passed on to UpdateSecurityMode and to the client constructor.
            var httpBinding = HttpBindingHelper.GetDefaultHttpBinding() as BasicHttpBinding;
            HttpBindingHelper.UpdateSecurityMode(httpBinding, ServiceUrl, HttpSecurityMode);

            "Instantiate client proxy object for KSA web service".ToLog(Level.Debug);
            // A new proxy replaces any previous one without closing it, and the endpoint is
            // whatever ServiceUrl returns at the time of this call.
            _webServiceClient = new WebServicesSoapClient(httpBinding, new EndpointAddress(ServiceUrl));
            $"Set operation timeout operation for KSA WebService -> {Timeout} milliseconds".ToLog(Level.Debug);
            // The timeout applies per operation, so each service call below is bounded by it; a
            // timeout surfaces as an exception that reaches the catch block of the request method.
            _webServiceClient.InnerChannel.OperationTimeout = this.Timeout;
        }

        public SearchResponse SearchTransactions(SearchingSettings requestSettings)
        {
            "Search transaction request -> {0}".ToLogWithSerialization(Level.Debug, requestSettings);
            // Checked before the try block, so a null argument throws without touching or aborting
            // the proxy.
            requestSettings.ThrowIfNull();

            try
            {
                // The lambda runs inside InvokeWebRequest, so exceptions from the service call,
                // from Close or from parsing all reach the catch block below.
                return InvokeWebRequest(() =>
                {
                    // Same argument mapping as the DoH search: -1 for no transaction type, dates
                    // as dd/MM/yyyy HH:mm:ss text.
                    var response = _webServiceClient.SearchTransactions(
                        LoginName,
                        Password,
                        (int)requestSettings.Direction,
                        requestSettings.CallerLicenses,
                        requestSettings.ePartner,
                        requestSettings.TransactionID != TransactionTypeEnum.None ? (int)requestSettings.TransactionID : -1,
                        (int)requestSettings.TransactionStatus,
                        requestSettings.TransactionFileName,
                        requestSettings.TransactionFromDate.ToFormattedString("dd/MM/yyyy HH:mm:ss"),
                        requestSettings.TransactionToDate.ToFormattedString("dd/MM/yyyy HH:mm:ss"),
                        requestSettings.MinRecordCount,
                        requestSettings.MaxRecordCount,
                        out string payload,
                        out string remarks);

                    // Closing a faulted channel throws, so only healthy channels are closed;
                    // faulted ones are aborted in the catch.
                    if (_webServiceClient.State != CommunicationState.Faulted)
                    {
                        _webServiceClient.Close();
                    }

                    // The payload is already a local string, so parsing can follow Close; a parse
                    // failure still reaches the catch block and is rethrown.
                    var parseResult = PostOfficeFileParser.Parse(payload, null);

                    // The reply number is cast without checks, so a code outside the enum keeps
                    // its raw numeric value.
                    return new SearchResponse((ShafafiyaReplyCodeEnum)response, parseResult, remarks);
                });
            }
            catch (Exception ex)
            {
                "Abort SearchTransactions request as an exception has thrown.".ToLog(Level.Error);
                // Abort works in any channel state, unlike Close, which makes it the cleanup step
                // whether the failure came from the call, from Close or from parsing.
                _webServiceClient.Abort();
                $"WebService is not available when searching. Description: { ex }".ToLog(Level.Error);

                // Rethrows the original exception, not a WebServiceException, so callers see the
                // raw WCF error.
                throw;
            }
        }

        public UploadResponse UploadTransaction(UploadingSettings requestSettings)
        {
            "Upload transaction request -> {0}".ToLogWithSerialization(Level.Debug, requestSettings);
            requestSettings.ThrowIfNull();

            try
            {
                return InvokeWebRequest(() =>
                {
                    // KSA upload returns no errors-file path, only its content.
                    var response = _webServiceClient.UploadTransaction(
                        LoginName,
                        Password,
                        requestSettings.FileContent,
                        requestSettings.FileName,
                        out string remarks,
                        out byte[] errorsFileContent);

                    if (_webServiceClient.State != CommunicationState.Faulted)
                    {
                        _webServiceClient.Close();
                    }

                    // This constructor takes no errors-file path, so the response carries only the
                    // reply code, the errors content and the remarks.
                    return new UploadResponse((ShafafiyaReplyCodeEnum)response, errorsFileContent, remarks);
                });
            }
            catch (Exception ex)
            {
                "Abort UploadTransaction request as an exception has thrown.".ToLog(Level.Error);
                _webServiceClient.Abort();
                $"WebService is not available when uploading. Description: { ex }".ToLog(Level.Error);

                // Unlike search, the failure is wrapped, and the original exception is kept as the
                // inner exception for callers that need the WCF detail.
                throw new WebServiceException("WebService is not available when uploading", ex);
            }
        }

        public DownloadResponse DownloadTransactionFile(string fileId)
        {
            $"Download transaction file (ID) -> { fileId }".ToLog(Level.Debug);

            // Null or empty file id returns null without calling the service.
            if (fileId.IsNullOrEmpty())
            {
                return null;
            }

            try
            {
                return InvokeWebRequest(() =>
                {
                    var response = _webServiceClient.DownloadTransactionFile(
                        LoginName,
                        Password,
                        fileId,
                        out string fileName,
                        out byte[] fileContent,
                        out string remarks);

                    // Built whatever the reply code is, so callers should check the code before
                    // relying on Name or Content.
                    var metaData = new DownloadFileMetaData { Id = fileId, Name = fileName, Content = fileContent };

                    if (_webServiceClient.State != CommunicationState.Faulted)
                    {
                        _webServiceClient.Close();
                    }

                    // The same unchecked cast of the reply code applies here, with the metadata
                    // and remarks passed through unchanged.
                    return new DownloadResponse((ShafafiyaReplyCodeEnum)response, metaData, remarks);
                });
            }
            catch (Exception ex)
            {
                "Abort DownloadTransactionFile request as an exception has thrown.".ToLog(Level.Error);
                _webServiceClient.Abort();
                $"WebService is not available when downloading. Description: { ex }".ToLog(Level.Error);

                throw new WebServiceException("WebService is not available when downloading", ex);
            }
        }

        /// <summary>
        /// Not supported by KSA
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public BaseResponse SetTransactionDownloaded(string fileId)
        {
            // Throws on every input, including null or empty ids, and never touches the proxy, so
            // callers have to branch on the service type before calling.
            throw new NotSupportedException("This method is not supported by KSA");
        }

        /// <summary>
        /// Not supported by KSA
        /// </summary>
        /// <param name="requestSettings"></param>
        /// <returns></returns>
        public AddDrgResponse AddDrgToEClaim(AddDrgRequest requestSettings)
        {
            // The same throw happens on every call; the request is not null-checked first, and no
            // proxy call is attempted.
            throw new NotSupportedException("This method is not supported by KSA");
        }

        #endregion
    }
}
