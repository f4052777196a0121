/*
 * Wraps the v2 post office SOAP proxy behind IPostOfficeWebService. The base class gets an
 * environment-to-address table and the connection settings. InitializeSoapProxyClient builds a
 * WebservicesSoapClient for the resolved ServiceUrl, and each operation sends LoginName and
 * Password along with its own parameters. Every operation follows one pattern: run the proxy call
 * inside InvokeWebRequest, close the proxy unless it faulted, turn the integer status and out
 * values into a response entity, and on any exception abort the proxy, log and throw. A closed WCF
 * client cannot be opened again, so the shared proxy has to be rebuilt through
 * InitializeSoapProxyClient before a later call on it.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.DohWebServiceV2;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Core.Exceptions;
using Galvelin.Connectivity.Core.Parsers;
using Galvelin.Connectivity.Core.WebServices.Static;
using Galvelin.Connectivity.Settings;
using WebserviceErrorEnum = Galvelin.Connectivity.Core.ShafafiyaReplyCodeEnum;
using PostOfficeEnvironmentTypeEnum = Galvelin.Connect.PostOfficeEnvironmentTypeEnum;

namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// Represent post office web service of 'Department of Health'
    /// </summary>
    /// <seealso cref="BasePostOfficeWebService" />
    /// <seealso cref="IPostOfficeWebService" />
    internal class DohPostOfficeWebServiceV2 : BasePostOfficeWebService, IPostOfficeWebService
    {
        #region Private Fields

        /// <summary>
        /// Set by InitializeSoapProxyClient, which has to run before any operation; every operation
        /// uses this one instance and then closes or aborts it.
        /// </summary>
        private WebservicesSoapClient _webServiceClient;

        private static readonly string PRODUCTION_URL = "https://shafafiya.doh.gov.ae/v2/webservices.asmx";
        private static readonly string PTE_URL = "https://shafafiyapte.doh.gov.ae/v2/webservices.asmx";
        private static readonly string ABROAD_PROXY_URL = "https://shafafiya-abroad.proxyhost.example/webservices.svc";
        private static readonly string PTE_ABROAD_PROXY_URL = "https://shafafiyapte-abroad.proxyhost.example/webservices.svc";
        private static readonly string GALVELIN_PTE_URL = "http://shafafiyatest.testhost.example/webservices.asmx";

        /// <summary>
        /// Keyed by environment, with five distinct addresses; several environments share one
        /// address.
        /// </summary>
        private static readonly IDictionary<PostOfficeEnvironmentTypeEnum, string> _urls =
            new Dictionary<PostOfficeEnvironmentTypeEnum, string>
            {
                { PostOfficeEnvironmentTypeEnum.Production, PRODUCTION_URL },
                { PostOfficeEnvironmentTypeEnum.ProductionAbroad, ABROAD_PROXY_URL },
                { PostOfficeEnvironmentTypeEnum.PreProductionAbroad, PTE_ABROAD_PROXY_URL },
                { PostOfficeEnvironmentTypeEnum.PreProduction, PTE_URL },
                { PostOfficeEnvironmentTypeEnum.GalvelinPreProduction, GALVELIN_PTE_URL },
                // The DOH environments logins are made with (Galvelin.Connectivity.Common's sets), production or test as
                // their personal-profile addresses are.
                { PostOfficeEnvironmentTypeEnum.Doh, PRODUCTION_URL },
                { PostOfficeEnvironmentTypeEnum.DohSandbox, PRODUCTION_URL },
                { PostOfficeEnvironmentTypeEnum.Uat, PTE_URL },
                { PostOfficeEnvironmentTypeEnum.DohdevBridge, PTE_URL },
                { PostOfficeEnvironmentTypeEnum.DohtstBridge, PTE_URL },
                { PostOfficeEnvironmentTypeEnum.DohstgBridge, PTE_URL },
            };

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the static table, so all instances share the same environment addresses.
        /// </summary>
        protected override IDictionary<PostOfficeEnvironmentTypeEnum, string> PredefinedUrls => _urls;

        /// <summary>
        /// Gets the expected search limit.
        /// </summary>
        /// <value>
        /// The expected search limit.
        /// </value>
        public int ExpectedSearchLimit => 500;

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="DohPostOfficeWebServiceV2" /> class.
        /// </summary>
        /// <param name="webServiceSettings">The web service settings.</param>
        /// <param name="securityMode">The security mode for WS.</param>
        public DohPostOfficeWebServiceV2(IWebServiceSettings webServiceSettings, BasicHttpSecurityMode securityMode)
            : base(webServiceSettings, securityMode)
        {
        }

        /// <summary>
        /// Initialize the WebService client.
        /// </summary>
        public override void InitializeSoapProxyClient()
        {
            "Get HTTP binding or SOAP proxy client".ToLog();
            // Same binding setup as the OBTATIA service: cast with as, then security mode tuned to the
            // resolved ServiceUrl.
            var defaultBinding = HttpBindingHelper.GetDefaultHttpBinding() as BasicHttpBinding;
            // The security mode is tuned to ServiceUrl before the client is built, because the
            // client takes its binding when it is constructed; ServiceUrl must therefore already
            // be resolved from the login.
            HttpBindingHelper.UpdateSecurityMode(defaultBinding, ServiceUrl, HttpSecurityMode);
            "Instantiate client proxy object for DoH v2 web service".ToLog();
            // Replaces any earlier proxy with one aimed at ServiceUrl and using the adjusted
            // binding.
            _webServiceClient
                = new WebservicesSoapClient(defaultBinding, new EndpointAddress(ServiceUrl));
            // Set operation timeout
            $"Set operation timeout operation for DOH v2 WebService -> {Timeout} milliseconds".ToLog();
            // Bounds each call on this channel; a call running longer fails with a
            // TimeoutException, which lands in the operation's catch.
            _webServiceClient.InnerChannel.OperationTimeout = Timeout;
        }

        /// <summary>
        /// Searching for transaction (AKA claims) files.
        /// </summary>
        /// <param name="requestSettings">The request settings object.</param>
        public SearchResponse SearchTransactions(SearchingSettings requestSettings)
        {
            "Search transaction request -> {0}".ToLogWithSerialization(requestSettings);
            // This sits outside the try, so whatever it raises skips the catch that aborts the
            // proxy.
            requestSettings.ThrowIfNull();
            try
            {
                // The whole proxy call is handed over as a delegate, and whatever InvokeWebRequest
                // returns is passed back unchanged.
                var response = InvokeWebRequest(() =>
                {
                    String fileContet;
                    // No transaction type (None) is sent as -1, meaning all types; the other
                    // types are sent as their integer value.
                    var status = _webServiceClient.SearchTransactions(LoginName, Password,
                        (int)requestSettings.Direction,
                        requestSettings.CallerLicenses,
                        requestSettings.ePartner,
                        (requestSettings.TransactionID != TransactionTypeEnum.None ? (int)requestSettings.TransactionID : -1),
                        (int)requestSettings.TransactionStatus,
                        requestSettings.TransactionFileName, 
                        requestSettings.TransactionFromDate.ToFormattedString("dd/MM/yyyy HH:mm:ss"),
                        requestSettings.TransactionToDate.ToFormattedString("dd/MM/yyyy HH:mm:ss"), 
                        requestSettings.MinRecordCount,
                        requestSettings.MaxRecordCount,
                        out fileContet, 
                        out String referenceNumber);
                    // Close throws on a faulted WCF client, so it is tried only when the channel
                    // is not faulted; a faulted client is left as it is here.
                    if (_webServiceClient.State != CommunicationState.Faulted)
                        _webServiceClient.Close();
                    // The list of files arrives as text and is parsed after the proxy is closed; a
                    // parse failure still reaches the catch below.
                    IList<SearchFileMetaData> searchedFiles = PostOfficeFileParser.Parse(fileContet);
                    // The integer status is cast to the reply code enum without a range check, so
                    // an unknown code passes through as an unnamed enum value.
                    return new SearchResponse((WebserviceErrorEnum)status, searchedFiles, referenceNumber);
                });
                return response;
            }
            catch (Exception ex)
            {
                "Abort SearchTransactions request as an exception has thrown.".ToLog(log4net.Core.Level.Error);
                // Abort, unlike Close, does not throw on a faulted channel and drops it at once.
                _webServiceClient.Abort();
                $"WebService is not available when searching. Description: {ex}".ToLog(log4net.Core.Level.Error);
                // Unlike the other operations, the original exception is rethrown unwrapped,
                // keeping its type and stack trace for the caller.
                throw;
            }
        }
        /// <summary>
        /// Uploading new transaction (AKA claims) file
        /// </summary>
        /// <param name="requestSettings">The request settings object.</param>
        public UploadResponse UploadTransaction(Entities.UploadingSettings requestSettings)
        {
            "Upload transaction request -> {0}".ToLogWithSerialization(requestSettings);
            // As in SearchTransactions, this check is outside the try.
            requestSettings.ThrowIfNull();
            try
            {
                var response = InvokeWebRequest(() =>
                {
                    Byte[] acknowledgmentReceipt;
                    String referenceNumber;
                    // The file content and name are sent as given; nothing here checks for an
                    // empty array or name.
                    var status = _webServiceClient.UploadTransaction(
                        LoginName,
                        Password,
                        requestSettings.FileContent,
                        requestSettings.FileName,
                        out referenceNumber, out acknowledgmentReceipt);
                    if (_webServiceClient.State != CommunicationState.Faulted)
                        _webServiceClient.Close();
                    // The out values come back as reference number then receipt, while
                    // UploadResponse takes the receipt before the reference number.
                    return new UploadResponse((WebserviceErrorEnum)status, acknowledgmentReceipt, referenceNumber);
                });
                return response;
            }
            catch (Exception ex)
            {
                "Abort UploadTransaction request as an exception has thrown.".ToLog(log4net.Core.Level.Error);
                _webServiceClient.Abort();
                $"WebService is not available when uploading. Description: {ex}".ToLog(log4net.Core.Level.Error);
                // Any failure, including a timeout, is wrapped in WebServiceException with the
                // original as its inner exception.
                throw new WebServiceException("WebService is not available when uploading", ex);
            }
        }

        /// <summary>
        /// Downloading a transaction file by id.
        /// </summary>
        /// <param name="fileId">The file identifier.</param>
        public DownloadResponse DownloadTransactionFile(string fileId)
        {
            $"Download transaction with ID -> {fileId}".ToLog();
            // If file name is null or empty, return null.
            if (fileId.IsNullOrEmpty())
                return null;
            // Only a non-empty id gets this far; for a missing id the method returns null with no
            // request, so callers must expect a null response.
            try
            {
                var response = InvokeWebRequest(() =>
                {
                    String fileName, referenceNumber;
                    Byte[] fileContent;
                    var status = _webServiceClient.DownloadTransactionFile(
                        LoginName, Password, fileId, out fileName, out fileContent, out referenceNumber);
                    // Id is taken from the request; Name and Content are the reply's out values,
                    // and the entity is built before the proxy is closed.
                    var file = new DownloadFileMetaData { Id = fileId, Name = fileName, Content = fileContent };
                    if (_webServiceClient.State != CommunicationState.Faulted)
                        _webServiceClient.Close();
                    // The status cast works as in SearchTransactions.
                    return new DownloadResponse((WebserviceErrorEnum)status, file, referenceNumber);
                });
                return response;
            }
            catch (Exception ex)
            {
                "Abort DownloadTransactionFile request as an exception has thrown.".ToLog(log4net.Core.Level.Error);
                _webServiceClient.Abort();
                $"WebService is not available when downloading. Description: {ex}".ToLog(log4net.Core.Level.Error);
                throw new WebServiceException("WebService is not available when downloading", ex);
            }
        }

        /// <summary>
        /// Setting a transaction status to 'Downloaded' by identifier.
        /// </summary>
        /// <param name="fileId">The file identifier.</param>
        public BaseResponse SetTransactionDownloaded(string fileId)
        {
            ("Set transaction as downloaded for ID -> " + fileId).ToLog();
            // As in DownloadTransactionFile, a null or empty id returns null with no request made.
            if (fileId.IsNullOrEmpty())
                return null;
            try
            {
                var response = InvokeWebRequest(() =>
                {
                    String referenceNumber;
                    var status = _webServiceClient
                        .SetTransactionDownloaded(LoginName, Password, fileId, out referenceNumber);
                    if (_webServiceClient.State != CommunicationState.Faulted)
                        _webServiceClient.Close();
                    // This operation returns only the status and the reference number.
                    return new BaseResponse((WebserviceErrorEnum)status, referenceNumber);
                });
                return response;
            }
            catch (Exception ex)
            {
                "Abort SetTransactionDownloaded request as an exception has thrown.".ToLog(log4net.Core.Level.Error);
                _webServiceClient.Abort();
                $"WebService is not available when setting transaction as downloaded. Description: {ex}".ToLog(log4net.Core.Level.Error);
                throw new WebServiceException("WebService is not available when setting transaction as downloaded", ex);
            }
        }

        /// <summary>
        /// Adding DRG to claims
        /// </summary>
        /// <param name="requestSettings">The request settings object.</param>
        public AddDrgResponse AddDrgToEClaim(AddDrgRequest requestSettings)
        {
            "Add DRG to e-claim request -> {0}".ToLogWithSerialization(requestSettings);
            requestSettings.ThrowIfNull();
            try
            {
                var response = InvokeWebRequest(() =>
                {
                    String referenceNumber, drgXmlContent;
                    Byte[] updatedClaimContent, errorMessage, errorMessageDetails, acknowledgmentReceipt;
                    // BaseRate is passed as given together with the original claim file, and the
                    // reply fills six out values.
                    var status = _webServiceClient.AddDRGToEClaim(
                        LoginName,
                        Password,
                        requestSettings.OriginalFileContent,
                        requestSettings.OriginalFileName,
                        requestSettings.BaseRate,
                        out updatedClaimContent, 
                        out drgXmlContent, 
                        out errorMessage, 
                        out errorMessageDetails,
                        out referenceNumber, 
                        out acknowledgmentReceipt);
                    if (_webServiceClient.State != CommunicationState.Faulted)
                        _webServiceClient.Close();
                    // The argument order differs from the out order: referenceNumber moves up to
                    // sit right after status, and the other five keep their relative order.
                    return new AddDrgResponse((WebserviceErrorEnum)status, referenceNumber,
                        updatedClaimContent, drgXmlContent,
                        errorMessage, errorMessageDetails, acknowledgmentReceipt);
                });
                return response;
            }
            catch (Exception ex)
            {
                "Abort AddDRGToEClaim request as an exception has thrown.".ToLog(log4net.Core.Level.Error);
                _webServiceClient.Abort();
                $"WebService is not available when adding Drg to claim. Description: {ex}".ToLog(log4net.Core.Level.Error);
                // Wraps the failure as the upload, download and mark-downloaded operations do.
                throw new WebServiceException("WebService is not available when adding Drg to claim", ex);
            }
        }

        #endregion
    }
}
