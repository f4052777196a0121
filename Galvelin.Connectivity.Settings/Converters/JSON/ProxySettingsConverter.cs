/*
 * Turns proxy settings into indented JSON and back, encrypting the manual-proxy password on the
 * way out and decrypting it on the way in. When reading, the mode is not taken from the
 * deserialized object. It is re-applied through the Set methods from the two flags read out of the
 * raw JSON.
 */
using System;
using Galvelin.Connectivity.Common.Entities.Proxy;
using Galvelin.Connectivity.Common.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Galvelin.Connectivity.Settings.Converters.JSON
{
    public static class ProxySettingsConverter
    {
        public static string ToJson(IProxySettings settings)
        {
            if (settings == null)
                return null;

            JObject settingsAsJsonObj = JObject.FromObject(settings);
            "Encrypting password for proxy settings'".ToLog(log4net.Core.Level.Debug);
            // Replaces the password inside the JSON tree, not on the settings object, with its
            // encrypted form, so the saved text never holds the plain value.
            settingsAsJsonObj["ManualSettings"]["Password"] = settings.ManualSettings.Password.Encrypt();
            return settingsAsJsonObj.ToString(Formatting.Indented);
        }

        public static IProxySettings FromJson(string json)
        {
            $"Get Proxy settings from JSON : {json}".ToLog(log4net.Core.Level.Debug);

            // Null, empty or whitespace input gives a new ProxySettings with default values
            // instead of an error.
            if (string.IsNullOrWhiteSpace(json))
            {
                "JSON string for Proxy settings is empty. Default values will be initialized.".ToLog(log4net.Core.Level.Warn);
                return new ProxySettings();
            }

            try
            {
                // The same text is also parsed as a token tree so that the mode flags can be read
                // directly from the JSON.
                JToken parsedJsonString = JToken.Parse(json);
                ProxySettings proxySettings = JsonConvert.DeserializeObject<ProxySettings>(json);

                "Decrypting password for proxy settings'".ToLog(log4net.Core.Level.Debug);
                proxySettings.ManualSettings.Password = proxySettings.ManualSettings.Password.Decrypt();

                // The checks run in a fixed order: disabled wins over system, and system wins over
                // manual. If both flags are true, the result is no proxy. If neither is true, it
                // falls to manual. False is passed as the fallback for each flag.
                if (parsedJsonString["IsProxyDisabled"].Convert(false))
                    proxySettings.SetNoProxy();
                else if (parsedJsonString["IsSystemProxyConfiguration"].Convert(false))
                    proxySettings.SetUsingSystemProxyConfig();
                else
                    proxySettings.SetUsingManualProxyConfig();

                return proxySettings;
            }
            catch (JsonException e)
            {
                $"JSON string could not be parsed. Exception: {e}".ToLog(log4net.Core.Level.Error);
                // The error is logged and then rethrown with its original stack, so callers still
                // receive the JsonException.
                throw;
            }
        }
    }
}
