/*
 * Checks that FileStorageSettingsProvider writes application-scoped and user-scoped settings to
 * files, and that a new settings instance with the same application name reads them back.
 * TestSettings brings the provider in through its attribute. Each test uses its own application
 * name, so it writes its own directories, and its finally block deletes them.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using Galvelin.Common.Settings;
using Xunit;

namespace Galvelin.Tests.CommonSettings
{
    public class FileStorageSettingsProviderTests
    {
        /// <summary>
        /// Persisted as Galvelin.Submission's Settings is: the provider comes from the attribute and the
        /// application name is handed to it before the first read.
        /// </summary>
        [SettingsProvider(typeof(FileStorageSettingsProvider))]
        private sealed class TestSettings : ApplicationSettingsBase
        {
            public TestSettings(string applicationName)
            {
                // Properties is read here, ahead of the loop, so the provider list is built from
                // the attribute before the application name is set on it.
                var properties = Properties;
                foreach (SettingsProvider provider in Providers)
                    provider.ApplicationName = applicationName;
            }

            /// <summary>
            /// The attribute names one provider type, so Single must find exactly that one
            /// provider.
            /// </summary>
            public FileStorageSettingsProvider Provider => Providers.Cast<FileStorageSettingsProvider>().Single();

            [ApplicationScopedSetting]
            [DefaultSettingValue("C:\\")]
            public string LastOpenFolder
            {
                get => (string) this["LastOpenFolder"];
                set => this["LastOpenFolder"] = value;
            }

            [UserScopedSetting]
            [DefaultSettingValue("1")]
            public int PageSize
            {
                get => (int) this["PageSize"];
                set => this["PageSize"] = value;
            }
        }

        [Fact]
        public void SavedSettingsAreReadBackByANewInstance()
        {
            // A fresh name on each run keeps this test's files apart from those of other runs and
            // tests.
            var applicationName = "GalvelinTests" + Guid.NewGuid().ToString("N");
            var settings = new TestSettings(applicationName);
            try
            {
                Assert.Equal("C:\\", settings.LastOpenFolder);

                // The ampersand and the angle brackets must be escaped in the stored file and come
                // back exactly as typed.
                settings.LastOpenFolder = "/tmp/claims & <xml>";
                settings.PageSize = 50;
                // Save writes the application-scoped LastOpenFolder and the user-scoped PageSize,
                // and the two asserts below show that each scope gets its own file.
                settings.Save();

                Assert.True(File.Exists(settings.Provider.ApplicationSettingsFilePath));
                Assert.True(File.Exists(settings.Provider.UserSettingsFilePath));

                // A new instance with the same name has nothing in memory, so these values come
                // from the saved files.
                var reloaded = new TestSettings(applicationName);
                Assert.Equal("/tmp/claims & <xml>", reloaded.LastOpenFolder);
                Assert.Equal(50, reloaded.PageSize);
            }
            finally
            {
                // Both directories are removed even when an assert failed, so no settings stay
                // behind after the test.
                foreach (var directory in new[] {settings.Provider.ApplicationSettingsDirectory, settings.Provider.UserSettingsDirectory})
                    if (Directory.Exists(directory))
                        Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void TheFirstSaveKeepsTheDefaultsOfSettingsNeverStored()
        {
            var settings = new TestSettings("GalvelinTests" + Guid.NewGuid().ToString("N"));
            try
            {
                // Only the user-scoped PageSize is changed before the first save, and
                // LastOpenFolder has never been stored.
                settings.PageSize = 50;
                settings.Save();

                // The application-scoped value read by a new instance must still be its default,
                // so the first save may not write a blank or missing value over it.
                Assert.Equal("C:\\", new TestSettings(settings.Provider.ApplicationName).LastOpenFolder);
            }
            finally
            {
                foreach (var directory in new[] {settings.Provider.ApplicationSettingsDirectory, settings.Provider.UserSettingsDirectory})
                    if (Directory.Exists(directory))
                        Directory.Delete(directory, true);
            }
        }
    }
}
