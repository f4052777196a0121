/*
 * Serializes search settings to indented JSON and reads them back. Blank input gives default
 * values, and JSON errors are logged and then rethrown.
 */
using System;
using Galvelin.Connectivity.Common.Extensions;
using Newtonsoft.Json;

namespace Galvelin.Connectivity.Settings.Converters.JSON
{
    public static class SearchSettingsConverter
    {
        public static string ToJson(ISearchSettings settings)
        {
            if (settings == null)
                return null;

            return JsonConvert.SerializeObject(settings, Formatting.Indented);
        }

        public static ISearchSettings FromJson(string json)
        {
            $"Get Search settings from JSON : {json}".ToLog(log4net.Core.Level.Debug);

            // This instance is built up front but is only returned for blank input. The parsing
            // path returns a separate instance.
            SearchSettings settings = new SearchSettings();
            if (string.IsNullOrWhiteSpace(json))
            {
                "JSON string for Search settings is empty. Default values will be initialized.".ToLog(log4net.Core.Level.Warn);
                return settings;
            }

            try
            {
                // Properties missing from the JSON keep the values a new SearchSettings starts
                // with. The JSON literal null gives a null result.
                return JsonConvert.DeserializeObject<SearchSettings>(json);
            }
            catch (JsonException e)
            {
                $"JSON string could not be parsed to ISearchSettings. Exception: {e}".ToLog(log4net.Core.Level.Error);
                throw;
            }
        }
    }
}
