/*
 * Wraps the V3 post office SOAP service. It picks an endpoint for the configured environment,
 * builds a WCF client over it, and exposes search, upload, download, mark-downloaded and DRG
 * operations. InitializeSoapProxyClient creates the shared _webServiceClient. Each operation then
 * sends one call with LoginName and Password, closes the client unless it is faulted, and maps the
 * integer reply and out parameters into a response object. A closed WCF client cannot send again,
 * so a new client has to be initialized before the next request. On an exception inside the
 * request the client is aborted and the error logged, then rethrown or wrapped in
 * WebServiceException.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.DohWebServiceV3;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Core.Exceptions;
using Galvelin.Connectivity.Core.Parsers;
using Galvelin.Connectivity.Core.WebServices.Static;
using Galvelin.Connectivity.Settings;
using log4net.Core;

namespace Galvelin.Connectivity.Core.WebServices
{
    internal class DohPostOfficeWebServiceV3 : BasePostOfficeWebService, IPostOfficeWebService
    {
        #region Constants

        private static readonly string PRODUCTION_URL = "https://shafafiya.doh.gov.ae/v3/webservices.asmx";
        private static readonly string PTE_URL = "https://shafafiyapte.doh.gov.ae/v3/webservices.asmx";
        private static readonly string ABROAD_PROXY_URL = "https://abroad-v3.connect-proxy.example/webservices.svc";
        private static readonly string PTE_ABROAD_PROXY_URL = "https://pte-abroad-v3.connect-proxy.example/webservices.svc";
        private static readonly string GALVELIN_PTE_URL = "http://shafafiya-test.connect-staging.example/webservices.asmx";

        #endregion

        #region Properties

        /// <summary>
        /// Maps each environment to one of the endpoint constants above, and several environments
        /// share PRODUCTION_URL or PTE_URL. An environment missing from this table has no
        /// predefined URL here.
        /// </summary>
        private static IDictionary<PostOfficeEnvironmentTypeEnum, string> _urls = new Dictionary<PostOfficeEnvironmentTypeEnum, string>
        {
            { PostOfficeEnvironmentTypeEnum.Production, PRODUCTION_URL },
            { PostOfficeEnvironmentTypeEnum.ProductionProxy, ABROAD_PROXY_URL },
            { PostOfficeEnvironmentTypeEnum.PteProxy, PTE_ABROAD_PROXY_URL },
            { PostOfficeEnvironmentTypeEnum.Pte, PTE_URL },
            { PostOfficeEnvironmentTypeEnum.GalveLinPte, GALVELIN_PTE_URL },
            // The DOH environments logins are made with (Galvelin.Connectivity.Common's sets), production or test as
            // their personal-profile addresses are.
            { PostOfficeEnvironmentTypeEnum.Doh, PRODUCTION_URL },
            { PostOfficeEnvironmentTypeEnum.DohSandbox, PRODUCTION_URL },
            { PostOfficeEnvironmentTypeEnum.Uat, PTE_URL },
            { PostOfficeEnvironmentTypeEnum.DohdevBridge, PTE_URL },
            { PostOfficeEnvironmentTypeEnum.DohtstBridge, PTE_URL },
            { PostOfficeEnvironmentTypeEnum.DohstgBridge, PTE_URL },
        };

        /// <summary>
        /// Gives the base class the environment-to-URL table above.
        /// </summary>
        protected override IDictionary<PostOfficeEnvironmentTypeEnum, string> PredefinedUrls => _urls;

        /// <summary>
        /// Every operation shares this client, and each InitializeSoapProxyClient call replaces it.
        /// It stays null until that method has run.
        /// </summary>
        private WebservicesSoapClient _webServiceClient;

        #endregion

        #region Constructor(s)

        public DohPostOfficeWebServiceV3(IWebServiceSettings webServiceSettings, BasicHttpSecurityMode securityMode)
            : base(webServiceSettings, securityMode)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// A fixed value of 1000 for callers. SearchTransactions passes MinRecordCount and
        /// MaxRecordCount through unchanged and does not compare them with it.
        /// </summary>
        public int ExpectedSearchLimit => 1000;

        #endregion

        #region Methods

        public override void InitializeSoapProxyClient()
        {
            "Get HTTP binding or SOAP proxy client".ToLog(Level.Debug);
            // GetDefaultHttpBinding builds a BasicHttpBinding, so this as-cast yields it rather
            // than null.
            var httpBinding = HttpBindingHelper.GetDefaultHttpBinding() as BasicHttpBinding;
            // Only an https ServiceUrl gets the security settings; an http URL leaves the binding
            // as built.
            HttpBindingHelper.UpdateSecurityMode(httpBinding, ServiceUrl, HttpSecurityMode);

            "Instantiate client proxy object for DoH v3 web service".ToLog(Level.Debug);
            _webServiceClient = new WebservicesSoapClient(httpBinding, new EndpointAddress(ServiceUrl));
            $"Set operation timeout operation for OOH v3 WebService -> {Timeout} milliseconds".ToLog(Level.Debug);
            // OperationTimeout caps each call on this channel, so a slow reply raises a
            // TimeoutException that lands in the operation's catch block.
            _webServiceClient.InnerChannel.OperationTimeout = this.Timeout;
        }

        public SearchResponse SearchTransactions(SearchingSettings requestSettings)
        {
            "Search transaction request -> {0}".ToLogWithSerialization(Level.Debug, requestSettings);
            requestSettings.ThrowIfNull();

            try
            {
                // The base class's InvokeWebRequest runs the delegate and returns its result, and
                // any exception escaping it reaches the catch below.
                return InvokeWebRequest(() =>
                {
                    // Enum settings go out as their integer values: TransactionTypeEnum.None
                    // becomes -1, and any other type is sent as its own number. Both dates are
                    // sent as text in dd/MM/yyyy HH:mm:ss form, with day before month and 24-hour
                    // time. The reply code comes back as an int, and the result payload and
                    // remarks come back through out parameters.
                    var response = _webServiceClient.SearchTransactions(
                        LoginName,
                        Password,
                        (int) requestSettings.Direction,
                        requestSettings.CallerLicenses,
                        requestSettings.ePartner,
                        requestSettings.TransactionID != TransactionTypeEnum.None ? (int)requestSettings.TransactionID : -1,
                        (int) requestSettings.TransactionStatus,
                        requestSettings.TransactionFileName,
                        requestSettings.TransactionFromDate.ToFormattedString("dd/MM/yyyy HH:mm:ss"),
                        requestSettings.TransactionToDate.ToFormattedString("dd/MM/yyyy HH:mm:ss"),
                        requestSettings.MinRecordCount,
                        requestSettings.MaxRecordCount,
                        out string payload,
                        out string remarks);

                    // Close on a faulted WCF channel throws, so a faulted client is left as it is.
                    // After Close the client cannot send again.
                    if (_webServiceClient.State != CommunicationState.Faulted)
                    {
                        _webServiceClient.Close();
                    }

                    // The payload is parsed only after the channel is closed. A parse failure
                    // still lands in the catch, which then aborts the already closed client.
                    var parseResult = PostOfficeFileParser.Parse(payload, null);

                    // Casting the int reply to ShafafiyaReplyCodeEnum never fails, even for a
                    // number with no named member.
                    return new SearchResponse((ShafafiyaReplyCodeEnum)response, parseResult, remarks);
                });
            }
            catch (Exception ex)
            {
                "Abort SearchTransactions request as an exception has thrown.".ToLog(Level.Error);
                // Abort tears the channel down at once, skipping the graceful close that would
                // throw again on a faulted channel.
                _webServiceClient.Abort();
                $"WebService is not available when searching. Description: { ex }".ToLog(Level.Error);

                // Unlike the other operations, search rethrows the original exception with its
                // stack trace instead of wrapping it in WebServiceException. A caller of search
                // therefore sees the raw exception type.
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
                    // Besides the reply code, the service returns remarks plus an error file's
                    // bytes and path through out parameters.
                    var response = _webServiceClient.UploadTransaction(
                        LoginName,
                        Password,
                        requestSettings.FileContent,
                        requestSettings.FileName,
                        out string remarks,
                        out byte[] errorsFileContent,
                        out string errorsFilePath);

                    if (_webServiceClient.State != CommunicationState.Faulted)
                    {
                        _webServiceClient.Close();
                    }

                    return new UploadResponse((ShafafiyaReplyCodeEnum)response, errorsFilePath, errorsFileContent, remarks);
                });
            }
            catch (Exception ex)
            {
                "Abort UploadTransaction request as an exception has thrown.".ToLog(Level.Error);
                _webServiceClient.Abort();
                $"WebService is not available when uploading. Description: { ex }".ToLog(Level.Error);

                // Wrapping keeps the original as InnerException, so every failure inside the
                // request surfaces as one WebServiceException type.
                throw new WebServiceException("WebService is not available when uploading", ex);
            }
        }

        public DownloadResponse DownloadTransactionFile(string fileId)
        {
            $"Download transaction file (ID) -> { fileId }".ToLog(Level.Debug);

            // A null or empty id returns null without touching the client. Callers have to handle
            // a null response as well as a failing reply code.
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

                    // The response carries the requested id alongside the file name and bytes the
                    // service returned.
                    var metaData = new DownloadFileMetaData { Id = fileId, Name = fileName, Content = fileContent };

                    if (_webServiceClient.State != CommunicationState.Faulted)
                    {
                        _webServiceClient.Close();
                    }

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

        public BaseResponse SetTransactionDownloaded(string fileId)
        {
            $"Set transaction as downloaded for file (ID) -> { fileId }".ToLog(Level.Debug);

            // Same empty-id rule as DownloadTransactionFile: null comes back and no request is
            // sent.
            if (fileId.IsNullOrEmpty())
            {
                return null;
            }

            try
            {
                return InvokeWebRequest(() =>
                {
                    var response = _webServiceClient.SetTransactionDownloaded(
                        LoginName,
                        Password,
                        fileId,
                        out string remarks);

                    if (_webServiceClient.State != CommunicationState.Faulted)
                    {
                        _webServiceClient.Close();
                    }

                    return new BaseResponse((ShafafiyaReplyCodeEnum)response, remarks);
                });
            }
            catch (Exception ex)
            {
                "Abort SetTransactionDownloaded request as an exception has thrown.".ToLog(Level.Error);
                _webServiceClient.Abort();
                $"WebService is not available when setting transaction as downloaded. Description: { ex }".ToLog(Level.Error);

                throw new WebServiceException("WebService is not available when setting transaction as downloaded", ex);
            }
        }

        public AddDrgResponse AddDrgToEClaim(AddDrgRequest requestSettings)
        {
            "Add DRG to e-claim request -> {0}".ToLogWithSerialization(Level.Debug, requestSettings);
            requestSettings.ThrowIfNull();

            try
            {
                return InvokeWebRequest(() =>
                {
                    // BaseRate goes straight to the service. The reply yields four byte arrays
                    // (errors, DRG output, audit and report) plus an error path and remarks.
                    var response = _webServiceClient.AddDRGToEClaim(
                        LoginName,
                        Password,
                        requestSettings.OriginalFileContent,
                        requestSettings.OriginalFileName,
                        requestSettings.BaseRate,
                        out byte[] errorsFileContent,
                        out string errorsFilePath,
                        out byte[] drgOutputFileContent,
                        out byte[] drgAuditFileContent,
                        out string remarks,
                        out byte[] drgReportFileContent);

                    if (_webServiceClient.State != CommunicationState.Faulted)
                    {
                        _webServiceClient.Close();
                    }

                    // The argument order here differs from the call's out-parameter order, with
                    // remarks second. AddDrgResponse's constructor decides which position means
                    // what.
                    return new AddDrgResponse((ShafafiyaReplyCodeEnum)response, remarks, errorsFileContent, errorsFilePath, drgOutputFileContent, drgAuditFileContent, drgReportFileContent);
                });
            }
            catch (Exception ex)
            {
                "Abort AddDRGToEClaim request as an exception has thrown.".ToLog(Level.Error);
                _webServiceClient.Abort();
                $"WebService is not available when adding Drg to claim. Description: { ex }".ToLog(Level.Error);

                throw new WebServiceException("WebService is not available when adding Drg to claim", ex);
            }
        }

        #endregion
    }
}
