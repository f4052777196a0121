/*
 * Defines the validation flow for transaction files and leaves transport and encoding to
 * subclasses. ValidateTransactionFile rejects blank input and asks EncodeContent for bytes and
 * their encoding. It packs them with the file name into a WolverineValidationRequest and passes
 * that to MakeRequest inside InvokeWebRequest. Failures from the request come back as
 * WebServiceException.
 */
using System;
using System.Net.Http;
using System.Text;
using Galvelin.Common.Exceptions;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Core.Exceptions;
using Galvelin.Connectivity.Settings;
using log4net.Core;

namespace Galvelin.Connectivity.Core.WebServices
{
    internal abstract class WolverineWebService : BaseWebServiceResource, IWolverineWebService
    {
        #region Methods

        public HttpResponseMessage ValidateTransactionFile(string fileName, string content)
        {
            "Start transaction file validation process.".ToLog(Level.Debug);

            "Check if input params has valid values".ToLog(Level.Debug);
            // Whitespace-only names and contents count as empty. These ArgumentExceptions are
            // thrown before the try, so they reach the caller unwrapped.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentException("File name of a transaction file is empty.");
            }
            if (string.IsNullOrWhiteSpace(content))
            {
                throw new ArgumentException("Content of a transaction file is empty.");
            }

            "Encoding file content".ToLog(Level.Debug);
            // Item1 holds the bytes and Item2 the encoding that produced them, and both go into
            // the request so the receiver can be told how to decode.
            var encodedContent = EncodeContent(content);
            
            "Setup request params".ToLog(Level.Debug);
            var requestParams = new WolverineValidationRequest
            {
                FileName = fileName,
                Content = encodedContent.Item1,
                ContentEncoding = encodedContent.Item2
            };

            "Wolverine request params -> \n {0}".ToLogWithSerialization(Level.Debug, requestParams);

            "Make a request".ToLog(Level.Debug);
            try
            {
                // The HttpResponseMessage is returned as is; this method does not inspect its
                // status code.
                return InvokeWebRequest(() =>
                {
                    return MakeRequest(requestParams);
                });
            }
            catch (Exception ex)
            {
                $"Wolverine WebService is not available. Description: { ex }".ToLog(Level.Error);
                // The original exception is kept as InnerException.
                throw new WebServiceException("Wolverine WebService is not available!", ex);
            }
        }

        #endregion

        #region Constructor

        protected WolverineWebService(IWebServiceSettings webServiceSettings) 
            : base(webServiceSettings)
        {
        }

        #endregion

        #region Protected and internal logic

        /// <summary>
        /// Must send the request and return the service's response. ValidateTransactionFile calls
        /// it only after EncodeContent has run.
        /// </summary>
        protected internal abstract HttpResponseMessage MakeRequest(WolverineValidationRequest requestParams);
        protected internal abstract Tuple<byte[], Encoding> EncodeContent(string content);

        #endregion
    }
}
