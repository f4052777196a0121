/*
 * Converts validation error messages to and from JSON bytes in a chosen encoding. GetBytes
 * serializes a collection, and GetValidationErrors parses one back. Both return null for null
 * input before checking the encoding, so a null encoding only raises an error when there is data
 * to convert.
 */
using Galvelin.Common.Extensions;
using Galvelin.Connect;
using log4net.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galvelin.Connectivity.Common.Extensions;

namespace Galvelin.Connectivity.Core.Connectors
{
    internal class WolverineServiceResponseHelpers
    {
        /// <summary>
        /// Converts a collection of errors to the byte array.
        /// </summary>
        /// <param name="errors">A collection of validation errors.</param>
        /// <param name="encoding">Encoding type.</param>
        /// <returns>Byte array of errors.</returns>
        public static byte[] GetBytes(IEnumerable<ValidationErrorMessage> errors, Encoding encoding)
        {
            LoggerExtensions.ToLog("Precondition of GetBytes for validation errors");
            if (errors == null)
            {
                return null;
            }

            LoggerExtensions.ToLog("Check encoding type");
            encoding.ThrowIfNull("Encoding is not provided.");
            LoggerExtensions.ToLog($"Encoding -> {encoding.EncodingName}");

            LoggerExtensions.ToLog("Encoding validation errors");
            // Json.NET writes the public properties of each ValidationErrorMessage, so the output
            // shape follows that type.
            var errorsAsJSON = JsonConvert.SerializeObject(errors);
            return encoding.GetBytes(errorsAsJSON);
        }
        
        /// <summary>
        /// Converts the byte array to the validation errors.
        /// </summary>
        /// <param name="content">Byte array.</param>
        /// <param name="encoding">Encoding type.</param>
        /// <returns>Validation errors list.</returns>
        public static IList<ValidationErrorMessage> GetValidationErrors(byte[] content, Encoding encoding)
        {
            LoggerExtensions.ToLog("Precondition of GetValidationErrors for validation errors");
            if (content == null)
            {
                return null;
            }

            LoggerExtensions.ToLog("Check encoding type");
            encoding.ThrowIfNull("Encoding is not provided.");
            LoggerExtensions.ToLog($"Encoding -> {encoding.EncodingName}");

            LoggerExtensions.ToLog("Decoding byte array to JSON string");
            // The bytes must be in the same encoding the sender used, or multi-byte characters
            // will decode incorrectly.
            var errorsAsJson = encoding.GetString(content);
            LoggerExtensions.ToLog("JSON -> \n " + errorsAsJson);

            LoggerExtensions.ToLog("Create anonymous type");
            // This one-element array is never returned. DeserializeAnonymousType uses it only to
            // learn the target shape: an array of objects with these property names and types. The
            // owner and reference values are typed as object, so any JSON value is accepted there.
            var anonymousTypeObject = new[]
            {
                new
                {
                    errorType = ErrorTypeEnum.System,
                    errorDescription = "",
                    validationRuleId = "",
                    ownerObjectName = "",
                    ownerObjectPropertyName = "",
                    ownerObjectPropertyValue = (object)null,
                    ReferenceObjectName = "",
                    ReferenceObjectPropertyName = "",
                    ReferenceObjectPropertyValue = (object)null
                }
            };

            LoggerExtensions.ToLog("Convert JSON to errors list");
            // Json.NET matches property names case-insensitively by default, so both the
            // lower-case and capitalized template names bind to the service's keys. The enum field
            // accepts either a number or a name.
            var serializableObjectsList = JsonConvert.DeserializeAnonymousType(
                errorsAsJson, anonymousTypeObject);

            LoggerExtensions.ToLog("Create validation errors messages list");
            // Each parsed item becomes a ValidationErrorMessage built from its rule id and error
            // type, with description, owner and reference added by chained calls, in the order of
            // the JSON array.
            return serializableObjectsList
                .Select(x => new ValidationErrorMessage(x.validationRuleId, x.errorType)
                    .WithDescription(x.errorDescription)
                    .WithOwner(x.ownerObjectName, x.ownerObjectPropertyName, x.ownerObjectPropertyValue)
                    .WithReference(x.ReferenceObjectName, x.ReferenceObjectPropertyName, x.ReferenceObjectPropertyValue)).ToList();
        }
    }
}
