/*
 * Validates a post office transaction by sending its file name and text to a Wolverine web service
 * and turning the HTTP reply into a ValidationResult. ValidateTransaction gets a new web service
 * from the stored factory on each call, so no service state carries over between validations. It
 * passes the raw response to BuildResult. BuildResult picks the outcome from the HTTP status and
 * response headers, and reads the body only on success. It uses GetErrorsFromContent, which relies
 * on WolverineServiceResponseHelpers.GetValidationErrors to parse the body.
 */
using Galvelin.Common.Extensions;
using Galvelin.Connect;
using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Connectors.Wolverine;
using Galvelin.Connectivity.Core.WebServices;
using Galvelin.Connectivity.Settings;
using log4net.Core;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using static Galvelin.Connectivity.Common.Extensions.LoggerExtensions;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents a connector which implements methods to different requests on Wolverine Validation service.
    /// </summary>
    internal class WolverineConnector : BaseConnector<IWolverineWebService>, IWolverineConnector
    {
        /// <summary>
        /// The factory is kept rather than called here, so no web service is created until a
        /// validation is requested.
        /// </summary>
        public WolverineConnector(IConnectivitySettings settings, Func<IWolverineWebService> webServiceInitiator) : base(settings)
        {
            webServiceInitiator.ThrowIfNull("Wolverine Web Service initializer is not found.");

            GetNewInstanceOfWebService = webServiceInitiator;
        }

        /// <summary>
        /// Has four outcomes: a null response gives a null result; a non-success HTTP status gives
        /// an UnexpectedError result; a nonzero ValidationStatusCode header gives that code;
        /// anything else gives code 0 with errors parsed from the body.
        /// </summary>
        private ValidationResult BuildResult(HttpResponseMessage responseMessage)
        {
            LoggerExtensions.ToLog("Check if web service return any result", Level.Debug);
            if (responseMessage == null)
            {
                LoggerExtensions.ToLog("Wolverine response is null", Level.Warn);
                return null;
            }

            LoggerExtensions.ToLog("Check validation result status code");
            if (!responseMessage.IsSuccessStatusCode)
            {
                // For example, a 500 reply gives Code -4 and the description "Response with code
                // 'InternalServerError' -> Internal Server Error".
                return new ValidationResult
                {
                    Code = (int)ShafafiyaReplyCodeEnum.UnexpectedError,
                    Description = $"Response with code '{responseMessage.StatusCode}' -> {responseMessage.ReasonPhrase}"
                };
            }

            LoggerExtensions.ToLog("Read headers...", Level.Debug);
            var headers = responseMessage.Headers;
            // A missing header gives a default KeyValuePair whose Value is null, so the
            // null-conditional yields null instead of throwing.
            var statusCodeHeaderValue = headers.FirstOrDefault(x => x.Key == "ValidationStatusCode").Value?.FirstOrDefault();
            var description = headers.FirstOrDefault(x => x.Key == "Description").Value?.FirstOrDefault();
            // The header value goes to Encoding.GetEncoding, which throws ArgumentException for a
            // name it does not know.
            var encoding = headers.FirstOrDefault(x => x.Key == "Encoding").Value?.FirstOrDefault() ?? "ASCII";

            LoggerExtensions.ToLog($"Validation status code -> {statusCodeHeaderValue}");
            LoggerExtensions.ToLog($"Validation status description -> {description}");
            LoggerExtensions.ToLog($"Response encoding -> {encoding}");

            // A header of "-2" returns Code -2 with the header description. A missing, zero or
            // non-numeric header falls through to body parsing.
            if (int.TryParse(statusCodeHeaderValue, out var statusCode) && statusCode != 0)
            {
                LoggerExtensions.ToLog("Status code is not success", Level.Info);
                return new ValidationResult
                {
                    Code = statusCode,
                    Description = description,
                    ErrorCollection = null
                };
            }

            // Only this path reads the body, which is decoded with the encoding named in the
            // response.
            return new ValidationResult
            {
                Code = 0,
                Description = null,
                ErrorCollection = GetErrorsFromContent(responseMessage.Content.ReadAsByteArrayAsync().Result, System.Text.Encoding.GetEncoding(encoding))
            };
        }

        /// <summary>
        /// Copies the parsed errors into a ValidationErrorsCollection one at a time, keeping the
        /// order of the JSON array.
        /// </summary>
        private ValidationErrorsCollection GetErrorsFromContent(byte[] validationContent, Encoding encoding)
        {
            var errors = WolverineServiceResponseHelpers.GetValidationErrors(validationContent, encoding);
            var validationErrorsCollection = new ValidationErrorsCollection();
            foreach (var error in errors)
            {
                validationErrorsCollection.AddError(error);
            }

            return validationErrorsCollection;
        }

        /// <summary>
        /// Builds the request from the transaction's file name and content, then hands the raw HTTP
        /// response to BuildResult.
        /// </summary>
        public ValidationResult ValidateTransaction<T>(T transaction) where T : PostOfficeTransaction
        {
            transaction.ThrowIfNull("Transaction object is null.");

            LoggerExtensions.ToLog("Get transaction file content");
            string transactionFileName = transaction.TransactionFileName;
            byte[] transactionFileContent = transaction.TransactionFileContent;
            
            LoggerExtensions.ToLog("Convert file content to string with UTF-8 encoding");
            // The file is read as UTF-8 text, so characters above 127 survive the conversion.
            var referenceContent = Encoding.UTF8.GetString(transactionFileContent);

            LoggerExtensions.ToLog("Initiate Web Service instance");
            var webService = GetNewInstanceOfWebService();

            LoggerExtensions.ToLog("Call Web Service method");
            var validationResult = webService.ValidateTransactionFile(transactionFileName, referenceContent);

            return BuildResult(validationResult);
        }
    }
}
