/*
 * Talks to a SOAP transaction post office through the generated ValidateTransactionsSoapClient. It
 * maps each environment to one of two endpoint addresses, builds the client, and wraps four
 * operations: search, upload, download and mark-downloaded. InitializeSoapProxyClient must run
 * before any of the four, because each one calls the shared _webServiceClient field. Each
 * operation sends the login name and password with its arguments inside the base class's
 * InvokeWebRequest, casts the returned integer status to the reply-code enum, and packs it with
 * the out values into a response object. When anything throws, the client is aborted and the error
 * is rethrown as WebServiceException, with the original as the inner exception; adding a DRG to a
 * claim always throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.DhpoServiceReference;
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
    /// Represent post office web service of 'Dubai Health Authority'
    /// </summary>
    /// <seealso cref="BasePostOfficeWebService" />
    /// <seealso cref="IPostOfficeWebService" />
    internal class ObtatiaPostOfficeWebService : BasePostOfficeWebService, IPostOfficeWebService
    {
        #region Private Fields

        /// <summary>
        /// Created by InitializeSoapProxyClient and used by all four operations; each operation's
        /// catch block aborts it.
        /// </summary>
        private ValidateTransactionsSoapClient _webServiceClient;

        private static readonly string PRODUCTION_URL = "https://dhpo.eclaimlink.ae/ValidateTransactions.asmx";
        private static readonly string PTE_URL = "http://dhpotest.testhost.example/webservices.asmx";

        /// <summary>
        /// Five environments share two endpoints: both production kinds use PRODUCTION_URL, and the
        /// pre-production, UAT and development kinds use PTE_URL.
        /// </summary>
        private static readonly IDictionary<PostOfficeEnvironmentTypeEnum, string> _urls =
            new Dictionary<PostOfficeEnvironmentTypeEnum, string>
            {
                { PostOfficeEnvironmentTypeEnum.DhpoProduction, PRODUCTION_URL },
                { PostOfficeEnvironmentTypeEnum.DhpoPreProduction, PTE_URL },
                // The OBTATIA environments logins are made with (Galvelin.Connectivity.Common's sets): production or test.
                { PostOfficeEnvironmentTypeEnum.ObtatiaProduction, PRODUCTION_URL },
                { PostOfficeEnvironmentTypeEnum.ObtatiaUat, PTE_URL },
                { PostOfficeEnvironmentTypeEnum.ObtatiaDevelopment, PTE_URL },
            };

        #endregion

        #region Properties

        /// <summary>
        /// Exposes _urls to the base class as its predefined addresses.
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
        /// Initializes a new instance of the <see cref="ObtatiaPostOfficeWebService" /> class.
        /// </summary>
        /// <param name="webServiceSettings">The web service settings.</param>
        /// <param name="securityMode">The security mode for WS.</param>
        public ObtatiaPostOfficeWebService(IWebServiceSettings webServiceSettings, BasicHttpSecurityMode securityMode)
            : base(webServiceSettings, securityMode)
        {
        }

        /// <summary>
        /// Initialize the WebService client.
        /// </summary>
        public override void InitializeSoapProxyClient()
        {
            "Get HTTP binding or SOAP proxy client".ToLog();
            // The helper's binding is used as a BasicHttpBinding, and its security mode is matched
            // to ServiceUrl and HttpSecurityMode before the client below is built with it, since
            // the client takes the binding when it is constructed.
            var defaultBinding = HttpBindingHelper.GetDefaultHttpBinding() as BasicHttpBinding;
            HttpBindingHelper.UpdateSecurityMode(defaultBinding, ServiceUrl, HttpSecurityMode);
            "Instantiate client proxy object for KSA web service".ToLog();
            // Each call builds a new client on that binding and ServiceUrl, replacing whatever
            // client the field held before.
            _webServiceClient =
                new ValidateTransactionsSoapClient(defaultBinding, new EndpointAddress(ServiceUrl));
            // Set operation timeout
            $"Set operation timeout operation for OBTATIA WebService -> {Timeout} milliseconds".ToLog();
            // OperationTimeout bounds every call made on this channel, so a slow reply surfaces as
            // an exception that the catch blocks below turn into WebServiceException.
            _webServiceClient.InnerChannel.OperationTimeout = Timeout;
        }
        /// <summary>
        /// Searching for transaction (AKA claims) files.
        /// </summary>
        /// <param name="requestSettings">The request settings object.</param>
        public SearchResponse SearchTransactions(SearchingSettings requestSettings)
        {
            "Search settings request -> {0}".ToLogWithSerialization(requestSettings);
            // The check sits outside the try, so anything it raises is not turned into
            // WebServiceException; the log line above runs before the check.
            requestSettings.ThrowIfNull();
            try
            {
                // The SOAP call and the building of the response both run inside the base class's
                // InvokeWebRequest; whatever escapes it lands in the catch below.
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
                    // Closing a faulted WCF channel throws, so the client is closed only when it
                    // has not faulted; the close happens before the reply text is parsed.
                    if (_webServiceClient.State != CommunicationState.Faulted)
                        _webServiceClient.Close();
                    // The search result comes back as a single string in fileContet, which
                    // PostOfficeFileParser turns into the list of file metadata.
                    IList<SearchFileMetaData> searchedFiles = PostOfficeFileParser.Parse(fileContet);
                    // The integer status is cast to the reply-code enum; C# does not range-check
                    // enum casts, so a code with no named member still yields a response.
                    return new SearchResponse((WebserviceErrorEnum)status, searchedFiles, referenceNumber);
                });
                return response;
            }
            catch (Exception ex)
            {
                "Abort SearchTransactions request as an exception has thrown.".ToLog(log4net.Core.Level.Error);
                // Abort tears the channel down at once, without the closing exchange Close
                // attempts, and it also works on a faulted channel.
                _webServiceClient.Abort();
                $"WebService is not available. Description: {ex}".ToLog(log4net.Core.Level.Error);
                // Any failure, whether from the transport, the service or the parsing, is rethrown
                // as WebServiceException with the original kept as the inner exception.
                throw new WebServiceException("WebService is not available when adding Drg to claim", ex);
            }
        }
        /// <summary>
        /// Uploading new transaction (AKA claims) file
        /// </summary>
        /// <param name="requestSettings">The request settings object.</param>
        public UploadResponse UploadTransaction(Entities.UploadingSettings requestSettings)
        {
            "Upload transaction request -> {0}".ToLogWithSerialization(requestSettings);
            // As in SearchTransactions, this check runs outside the try, so what it raises is not
            // wrapped.
            requestSettings.ThrowIfNull();
            try
            {
                var response = InvokeWebRequest(() =>
                {
                    Byte[] acknowledgmentReceipt;
                    String referenceNumber;
                    // The file bytes go up with their name; the service answers with a reference
                    // number and an acknowledgment receipt as bytes, and both are kept in the
                    // response.
                    var status = _webServiceClient.UploadTransaction(
                        LoginName,
                        Password,
                        requestSettings.FileContent,
                        requestSettings.FileName,
                        out referenceNumber,
                        out acknowledgmentReceipt);
                    return new UploadResponse((WebserviceErrorEnum)status, acknowledgmentReceipt, referenceNumber);
                });
                return response;
            }
            catch (Exception ex)
            {
                "Abort UploadTransaction request as an exception has thrown.".ToLog(log4net.Core.Level.Error);
                // Aborted for the same reason as in SearchTransactions, before the error is
                // wrapped and rethrown.
                _webServiceClient.Abort();
                $"WebService is not available. Description: {ex}".ToLog(log4net.Core.Level.Error);
                throw new WebServiceException("WebService is not available when adding Drg to claim", ex);
            }
        }

        /// <summary>
        /// Downloading a transaction file by id.
        /// </summary>
        /// <param name="fileId">The file identifier.</param>
        public DownloadResponse DownloadTransactionFile(string fileId)
        {
            $"Download transaction file {fileId}".ToLog();
            // If file name is null or empty, return null.
            if (fileId.IsNullOrEmpty())
                return null;
            // Because a null or empty id returns null above without calling the service, callers
            // must check for a null response before reading it.
            try
            {
                var response = InvokeWebRequest(() =>
                {
                    String fileName, referenceNumber;
                    Byte[] fileContent;
                    // The service returns the file's name and content for the id, and they are
                    // packed with the requested id into a DownloadFileMetaData.
                    var status = _webServiceClient.DownloadTransactionFile(
                        LoginName, Password, fileId, out fileName, out fileContent, out referenceNumber);
                    var file = new DownloadFileMetaData { Id = fileId, Name = fileName, Content = fileContent };
                    return new DownloadResponse((WebserviceErrorEnum)status, file, referenceNumber);
                });
                return response;
            }
            catch (Exception ex)
            {
                "Abort DownloadTransactionFile request as an exception has thrown.".ToLog(log4net.Core.Level.Error);
                _webServiceClient.Abort();
                $"WebService is not available. Description: {ex}".ToLog(log4net.Core.Level.Error);
                throw new WebServiceException("WebService is not available when adding Drg to claim", ex);
            }
        }

        /// <summary>
        /// Setting a transaction status to 'Downloaded' by identifier.
        /// </summary>
        /// <param name="fileId">The file identifier.</param>
        public BaseResponse SetTransactionDownloaded(string fileId)
        {
            ("Set transaction as downloaded (ID) -> " + fileId).ToLog();
            // A null or empty id returns null without any call, so the result can be null.
            if (fileId.IsNullOrEmpty())
                return null;
            try
            {
                var response = InvokeWebRequest(() =>
                {
                    string referenceNumber;
                    // The response carries only the reply code and the reference number.
                    var status = _webServiceClient
                        .SetTransactionDownloaded(LoginName, Password, fileId, out referenceNumber);
                    return new BaseResponse((WebserviceErrorEnum)status, referenceNumber);
                });
                return response;
            }
            catch (Exception ex)
            {
                "Abort SetTransactionDownloaded request as an exception has thrown.".ToLog(log4net.Core.Level.Error);
                _webServiceClient.Abort();
                $"WebService is not available. Description: {ex}".ToLog(log4net.Core.Level.Error);
                throw new WebServiceException("WebService is not available when adding Drg to claim", ex);
            }
        }

        /// <summary>
        /// Not supported by OBTATIA.
        /// </summary>
        /// <param name="requestSettings">The request settings object.</param>
        /// <exception cref="System.NotSupportedException"></exception>
        public AddDrgResponse AddDrgToEClaim(AddDrgRequest requestSettings)
        {
            // Throws on every call, without touching the client.
            throw new NotSupportedException("This method is not supported by DHPO");
        }

        #endregion
    }
}
