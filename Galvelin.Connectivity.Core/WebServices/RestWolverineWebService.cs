/*
 * Sends a transaction file to the validation service as a raw HTTP POST, with its text encoded as
 * UTF-8. The base class's ValidateTransactionFile calls EncodeContent first and then MakeRequest
 * with the resulting bytes and encoding. The endpoint is fixed at construction.
 */
using System;
using System.Net.Http;
using System.Text;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Settings;
using log4net.Core;

namespace Galvelin.Connectivity.Core.WebServices
{
    internal class RestWolverineWebService : WolverineWebService
    {
        #region Constructor

        public RestWolverineWebService(IWebServiceSettings webServiceSettings, string serviceUrl)
            : base(webServiceSettings)
        {
            // Only absolute URIs pass, so a relative value such as validate/file throws
            // ArgumentException here instead of failing at request time.
            if (!Uri.TryCreate(serviceUrl, UriKind.Absolute, out Uri url))
            {
                throw new ArgumentException(string.Format("Service URL '{0}' has invalid format.", serviceUrl));
            }

            ServiceUrl = url;
        }

        #endregion

        #region Methods

        protected internal override HttpResponseMessage MakeRequest(WolverineValidationRequest requestParams)
        {
            $"Make an HTTP client and setup service: \n URL -> {ServiceUrl} \n Timeout -> {Timeout}".ToLog(Level.Debug);

            // A new HttpClient is made per request and disposed when the using block ends.
            // PostAsync buffers the whole response body by default, so the returned message stays
            // readable after disposal.
            using (var httpClient = new HttpClient())
            {
                httpClient.Timeout = Timeout;

                "Prepare content to POST".ToLog(Level.Debug);
                var content = new ByteArrayContent(requestParams.Content);
                content.Headers.Add("FileName", requestParams.FileName);
                // EncodingName is the display name, so UTF-8 content sends "Unicode (UTF-8)" in
                // this header.
                content.Headers.Add("Encoding", requestParams.ContentEncoding.EncodingName);

                "Make a request...".ToLog(Level.Debug);
                // The call blocks on the async POST. ConfigureAwait(false) keeps the continuation
                // off any captured synchronization context, which avoids a deadlock while the
                // calling thread waits here.
                var task = httpClient.PostAsync(ServiceUrl, content).ConfigureAwait(false).GetAwaiter();

                var response = task.GetResult();

                return response;
            }
        }

        protected internal override Tuple<byte[], Encoding> EncodeContent(string content)
        {
            // UTF-8 carries every character, so the text reaches the service intact.
            var encoding = Encoding.UTF8;
            var contentBytes = encoding.GetBytes(content);

            // MakeRequest later reports Item2 through the Encoding header, so the bytes and the
            // named encoding must match.
            return new Tuple<byte[], Encoding>(contentBytes, encoding);
        }

        #endregion
    }
}
