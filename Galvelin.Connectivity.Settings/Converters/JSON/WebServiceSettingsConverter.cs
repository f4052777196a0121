/*
 * Converts web service settings to and from indented JSON using Newtonsoft.Json. A null settings
 * object serializes to null, and blank input on read yields default-constructed settings instead
 * of an error; malformed JSON is logged and rethrown to the caller.
 */
#region

using System;
using Galvelin.Connectivity.Common.Extensions;
using log4net.Core;
using Newtonsoft.Json;

#endregion

namespace Galvelin.Connectivity.Settings.Converters.JSON
{
    /// <summary>
    ///     Settings converter that validates JSON strings and converts them into settings instances.
    /// </summary>
    public static class WebServiceSettingsConverter
    {
        #region Methods

        /// <inheritdoc />
        public static string ToJson(IWebServiceSettings settings)
        {
            if (settings == null)
            {
                return null;
            }

            return JsonConvert.SerializeObject(settings, Formatting.Indented);
        }

        /// <inheritdoc />
        public static IWebServiceSettings FromJson(string json)
        {
            $"Get WebService settings from JSON : {json}".ToLog(Level.Debug);
            // Whitespace-only text such as "   " also counts as empty here, so it yields defaults
            // too.
            if (string.IsNullOrWhiteSpace(json))
            {
                "JSON string for WebService settings is empty. Default values will be initialized."
                    .ToLog(Level.Warn);
                return new WebServiceSettings();
            }

            try
            {
                // The JSON literal null deserializes to a null result rather than to default
                // settings.
                return JsonConvert.DeserializeObject<WebServiceSettings>(json);
            }
            catch (JsonException exception)
            {
                $"JSON string could not be parsed to IWebServiceSettings. Exception: {exception}"
                    .ToLog(Level.Error);
                // A bare throw keeps the original stack trace, so callers still see the parse
                // failure after it is logged.
                throw;
            }
        }
        #endregion
    }
}
