/*
 * Reads and writes the proxy configuration kept in the global connectivity settings repository.
 * Before reading, it first moves any proxy stored as JSON in the application settings into that
 * repository.
 */
using Galvelin.Connectivity.Settings;
using Galvelin.Common.Templates;
using Galvelin.Submission.Entities;
using Galvelin.Submission.UI.PostOfficeLogins;
using Newtonsoft.Json;
using ProxySettings = Galvelin.Submission.Entities.ProxySettings;

namespace Galvelin.Submission.Helper
{
    public class ProxySettingsHelper
    {
        public static IProxySettings GetSettings()
        {
            IProxySettings settings;
            string proxySetting = Galvelin.Submission.AppSettings.Settings.Default.Proxy;
            ProxySettings proxySettings = string.IsNullOrEmpty(proxySetting) ? new ProxySettings() : JsonConvert.DeserializeObject<ProxySettings>(proxySetting);
            settings = GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.ProxySettings;
            // The move runs only when the JSON holds an address and the repository has no manual
            // address yet, so existing repository settings are never overwritten.
            if (!proxySettings.Address.IsNullOrEmpty() && settings.ManualSettings.Address.IsNullOrEmpty())
            {
                settings.ManualSettings.Address = proxySettings.Address;
                settings.ManualSettings.Port = proxySettings.Port;
                settings.ManualSettings.UserName = proxySettings.UserName;
                settings.ManualSettings.Password = proxySettings.Password;
                if (proxySettings.UseProxy)
                {
                    // The UseProxy flag from the JSON chooses between manual proxy mode and no
                    // proxy; the copied address and credentials are kept either way.
                    settings.SetUsingManualProxyConfig();
                }
                else
                {
                    settings.SetNoProxy();
                }

                // Clearing the JSON setting after the repository is saved stops the move from
                // repeating on later calls.
                GlobalSettings.ConnectivitySettingsRepository.SaveToRepository();
                Galvelin.Submission.AppSettings.Settings.Default.Proxy = null;
                Galvelin.Submission.AppSettings.Settings.Default.Save();
            }
            return settings;
        }
        public static void SetSettings(IProxySettings proxy)
        {
            // Replaces the whole proxy settings object and saves the repository right away.
            GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.ProxySettings = proxy;
            GlobalSettings.ConnectivitySettingsRepository.SaveToRepository();
        }
    }
    
    
}
