/*
 * Checks that LicenseInfoProvider encrypts the licence info it saves in the settings file and that
 * a separate provider instance can decrypt it. Each provider sits over a new
 * ApplicationSettingsBase subclass whose settings providers get a per-test application name, so
 * the file is written under the common documents folder in a directory of its own. The test reads
 * that file's raw XML to check the plain values are absent, and Dispose deletes the directory.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galvelin.Common.Licensing.Entities;
using Galvelin.Common.Licensing.Services;
using Galvelin.Common.Services.CryptoServices;
using Xunit;

namespace Galvelin.Tests.Licensing
{
    public class LicenseInfoProviderTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per test instance keeps this settings file apart from the program's and
        /// from other runs.
        /// </summary>
        private readonly string _applicationName = "LicenseInfoTest" + Guid.NewGuid().ToString("N");

        private sealed class TestSettings : ApplicationSettingsBase
        {
        }

        public void Dispose()
        {
            var directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "Galvelin", _applicationName);
            if (Directory.Exists(directory))
                Directory.Delete(directory, true);
        }

        [Fact]
        public void SavedLicenseInfoIsEncryptedInTheSettingsFileAndReadBackByANewProvider()
        {
            var saved = new LicenseInfo
            {
                LicenseKey = "ABCD-EFGH-IJKL-MNOP",
                LastServerCheck = new DateTime(2024, 5, 6, 7, 8, 9),
                OrganizationLicenses = new[] { "PF2761", "MF1234" },
                IsTrustedCustomer = true
            };

            CreateProvider().SaveLicenseInfo(saved);
            // A second provider over a second settings object holds nothing from the save, so the
            // values it returns must come from the file.
            var read = CreateProvider().GetLicenseInfo();

            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments),
                "Galvelin", _applicationName, _applicationName + ".settings");
            // The LicenseInfo element's text is the stored form; the key and an organisation
            // licence must not appear in it.
            string stored = XDocument.Load(file).Root.Element("LicenseInfo").Value;
            Assert.False(string.IsNullOrWhiteSpace(stored));
            Assert.DoesNotContain(saved.LicenseKey, stored);
            Assert.DoesNotContain("PF2761", stored);

            Assert.Equal(saved.LicenseKey, read.LicenseKey);
            Assert.Equal(saved.LastServerCheck, read.LastServerCheck);
            Assert.Equal(saved.OrganizationLicenses, read.OrganizationLicenses.ToArray());
            Assert.True(read.IsTrustedCustomer);
        }

        /// <summary>
        /// A settings object with no provider of its own: LicenseInfoProvider gives it the file
        /// provider, which the test names, as the program's Settings class names its own.
        /// </summary>
        private LicenseInfoProvider CreateProvider()
        {
            var settings = new TestSettings();
            var licenseInfoProvider = new LicenseInfoProvider(settings, new AesHmacCryptoService());
            // The loop runs after the LicenseInfoProvider constructor has added its provider, so
            // that provider is the one renamed.
            foreach (SettingsProvider settingsProvider in settings.Providers)
                settingsProvider.ApplicationName = _applicationName;
            return licenseInfoProvider;
        }
    }
}
