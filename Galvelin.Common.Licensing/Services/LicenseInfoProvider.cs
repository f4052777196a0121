/*
 * Stores a LicenseInfo object as encrypted JSON in one string entry of an ApplicationSettingsBase,
 * and reads it back. The constructor registers that entry first, adding a file-storage settings
 * provider if none exists, so that later reads and writes find it. GetLicenseInfo reads the
 * string, decrypts it with a fixed key through the crypto service and deserializes it.
 * SaveLicenseInfo serializes, encrypts, assigns and calls Save. Both methods log and swallow every
 * exception, so a read failure looks like an empty LicenseInfo and a write failure goes unnoticed
 * by the caller.
 */
using System;
using System.Configuration;
using System.Configuration.Provider;
using System.Collections.Specialized;
using Galvelin.Common.Licensing.Entities;
using Galvelin.Common.Licensing.Services.Contracts;
using Galvelin.Common.Services;
using Galvelin.Common.Services.CryptoServices;
using Galvelin.Common.Settings;
using Newtonsoft.Json;

namespace Galvelin.Common.Licensing.Services
{
    /// <summary>
    /// Implementation of ILicenseInfoProvider for ApplicationSettings.
    /// </summary>
    public class LicenseInfoProvider : ILicenseInfoProvider
    {
        /// <summary>
        /// Shared settings object; both public methods go through the same named entry in it.
        /// </summary>
        private readonly ApplicationSettingsBase _settings;
        private readonly ICryptoAuthService _cryptoService;
        private static readonly string LICENSE_INFO_PROPERTY = "LicenseInfo";
        private static readonly string ENCRYPTION_KEY = "<ENCRYPTION_KEY>";

        public LicenseInfoProvider(ApplicationSettingsBase settings, ICryptoAuthService cryptoService)
        {
            _settings = settings;
            _cryptoService = cryptoService;
            // Must run before any read or write, because the settings indexer only works for a
            // property that has been registered.
            AddLicenseInfoProperty();
        }

        public LicenseInfo GetLicenseInfo()
        {
            try
            {
                //arranged
                var value = _settings[LICENSE_INFO_PROPERTY];

                //acted
                string serializedLicenseInfo = value as string;
                // A value that is missing, whitespace or not a string (the cast yields null) gives
                // a default LicenseInfo without attempting decryption; the registered default of
                // string.Empty always lands here.
                if (string.IsNullOrWhiteSpace(serializedLicenseInfo))
                {
                    return new LicenseInfo();
                }

                string json = _cryptoService.Decrypt(
                    serializedLicenseInfo, ENCRYPTION_KEY);

                //assert
                return JsonConvert.DeserializeObject<LicenseInfo>(json);
            }
            catch (Exception ex)
            {
                // Decryption or JSON errors are logged and a default LicenseInfo is returned, so
                // callers cannot tell a corrupt value from an absent one.
                LoggingService.Log.Error(ex.ToString());

                return new LicenseInfo();
            }
        }

        public void SaveLicenseInfo(LicenseInfo licenseInfo)
        {
            try
            {
                //arranged
                string json = JsonConvert.SerializeObject(licenseInfo);
                string encryptedJson = _cryptoService.Encrypt(json, ENCRYPTION_KEY);

                //acted
                _settings[LICENSE_INFO_PROPERTY] = encryptedJson;
                // Save persists the value through the provider bound to the property.
                _settings.Save();
            }
            catch(Exception ex)
            {
                // Failures are logged only; the caller receives no error and the stored value may
                // be unchanged.
                LoggingService.Log.Error(ex.ToString());
            }
        }

        private void AddLicenseInfoProperty()
        {
            // With no provider, a FileStorageSettingsProvider is created, initialized with an
            // empty configuration and added so the property has storage.
            if (_settings.Providers.Count == 0)
            {
                var provider = new FileStorageSettingsProvider();
                provider.Initialize("Galvelin File Storage Settings Provider",
                    new NameValueCollection());
                _settings.Providers.Add(provider);
            }

            // Registration happens only when the property is absent, so constructing several
            // instances over the same settings object does not add it again.
            if (_settings.Properties[LICENSE_INFO_PROPERTY] == null)
            {
                foreach (var provider in _settings.Providers)
                {
                    var setting = new SettingsProperty(LICENSE_INFO_PROPERTY);
                    setting.PropertyType = typeof(string);
                    setting.Provider = (SettingsProvider)provider;
                    setting.SerializeAs = SettingsSerializeAs.String;
                    // The empty default makes a never-saved license read back as a default
                    // LicenseInfo.
                    setting.DefaultValue = string.Empty;
                    setting.Attributes.Add(typeof(ApplicationScopedSettingAttribute), new ApplicationScopedSettingAttribute());
                    _settings.Properties.Add(setting);
                }
            }
        }
    }
}
