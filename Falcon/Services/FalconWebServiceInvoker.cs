using System;
using System.Net;
using System.ServiceModel;
using Falcon.Services.Contracts;
using Falcon.FalconWebService;
using Galvelin.Common.Extensions;

namespace Falcon.Services
{
    /// <summary>
    /// Wraps the generated SOAP client; Initialize must run before GetUpdates, which otherwise
    /// dereferences a null client.
    /// </summary>
    internal class FalconWebServiceInvoker : IFalconWebService
    {
        #region Private Fields

        /// <summary>
        /// The /falcon web service/ soap client.
        /// </summary>
        private FalconWebServiceSoapClient _falconWebServiceSoapClient;

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the specified URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        public void Initialize(Uri uri, IWebProxy proxy = null)
        {
            uri.ThrowIfNull();
            // Transport security is chosen only for an https scheme; any other scheme sends plain
            // HTTP.
            var securityMode = uri.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None;
            // Size limits are raised to Int32.MaxValue so large update pages are not rejected by
            // the default WCF message quota.
            _falconWebServiceSoapClient = new FalconWebServiceSoapClient(new BasicHttpBinding(securityMode)
            {
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue
            }, new EndpointAddress(uri));
            // Opened once here, before the callers' parallel calls: under Mono several first calls
            // opening the client at once fail ("not at created state but at Opening state").
            _falconWebServiceSoapClient.Open();
            // This sets the process-wide default proxy, so it affects every WebRequest in the
            // process; passing null clears it.
            WebRequest.DefaultWebProxy = proxy;
        }

        /// <summary>
        /// Requests to get updates since fromDate.
        /// </summary>
        /// <param name="codingFileId">Coding File Id.</param>
        /// <param name="fromDate">Date from.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Amount of elements per page.</param>
        /// <param name="isCodeFileExisted">is Code File Existed then FULL or PARTIAL request.</param>
        /// <returns>List of updated codes</returns>
        public System.Collections.Generic.IList<CodeUpdate> GetUpdates(int codingFileId, DateTime fromDate, int pageNumber, int pageSize, bool isCodeFileExisted)
        {
            // Passes the call straight through; paging and full-or-partial choice are decided by
            // the caller.
            return _falconWebServiceSoapClient.GetUpdates(codingFileId, fromDate, pageNumber, pageSize, isCodeFileExisted);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            ((IDisposable)_falconWebServiceSoapClient)?.Dispose();
        }
        #endregion
    }
}
