/*
 * The tests save logins and proxy settings through the file repository and read them back with a
 * second repository. They also upgrade a hand-written version 1 file to version 2. The store lives
 * in one process-wide folder, so the constructor and Dispose both delete it: every test starts
 * with no file and leaves none behind.
 */
using System;
using System.IO;
using System.Linq;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Settings.Storage.Providers;
using Xunit;

namespace Galvelin.Tests.ConnectivitySettings
{
    /// <summary>
    /// The repository keeps its values in one process-wide store (the connectivity settings file);
    /// each test starts from no file.
    /// </summary>
    public class ConnectivitySettingsFileRepositoryTests : IDisposable
    {
        /// <summary>
        /// The whole public app directory is deleted, not only the settings file inside it.
        /// </summary>
        private readonly string _folder = new CustomFileStorageProvider().PublicAppDirectory;

        public ConnectivitySettingsFileRepositoryTests()
        {
            // Clears whatever an earlier test or run left in the folder.
            Dispose();
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        [Fact]
        public void SavedLoginsAndProxyAreReadBackByANewRepository()
        {
            var repository = new ConnectivitySettingsFileRepository();
            // The repository reads from the empty folder first, and the settings it loads are then
            // edited in place.
            repository.ReadFromRepository();
            var logins = repository.ConnectivitySettings.LoginsSettings;
            // SetLicenses splits "MF1, MF2" into "MF1" and "MF2", as the assert after reading back
            // shows.
            logins.Add(logins.CreateNewLogin(PostOfficeEnvironmentTypeEnum.Doh, "clinic", "s3cret").SetLicenses("MF1, MF2"));
            var custom = logins.CreateNewLogin(PostOfficeEnvironmentTypeEnum.HaadSupportCustom, "support", "pa55");
            // The custom support environment carries its own URL, while the DOH login keeps none.
            custom.ResourceUrl = "http://localhost:8080/po.asmx";
            custom.PersonalProfile.Login = "pp-user";
            custom.PersonalProfile.Password = "pp-pass";
            logins.Add(custom);
            var proxy = repository.ConnectivitySettings.ProxySettings;
            proxy.SetUsingManualProxyConfig();
            proxy.ManualSettings.Address = "http://proxy.local";
            proxy.ManualSettings.Port = 3128;
            proxy.ManualSettings.UserName = "proxy-user";
            proxy.ManualSettings.Password = "proxy-pass";
            repository.SaveToRepository();

            // Passwords are stored encrypted: the plain text is absent from the file and the
            // output of Encrypt is present. This only works if Encrypt gives the same output each
            // time it runs.
            var file = File.ReadAllText(repository.Storage.FileName);
            Assert.DoesNotContain("s3cret", file);
            Assert.DoesNotContain("proxy-pass", file);
            Assert.Contains("s3cret".Encrypt(), file);

            // A second repository reads the file afresh, so nothing is carried over in memory from
            // the first one.
            var reader = new ConnectivitySettingsFileRepository();
            reader.ReadFromRepository();
            var read = reader.ConnectivitySettings;
            // A file saved now carries version 2.
            Assert.Equal(2, reader.Storage.Version);
            var doh = read.LoginsSettings.Find(PostOfficeEnvironmentTypeEnum.Doh, "clinic");
            Assert.Equal("s3cret", doh.Password);
            Assert.Equal(new[] { "MF1", "MF2" }, doh.Licenses);
            // A login saved without a URL reads back as null.
            Assert.Null(doh.ResourceUrl);
            var support = read.LoginsSettings.Find(PostOfficeEnvironmentTypeEnum.HaadSupportCustom, "support");
            Assert.Equal("pa55", support.Password);
            Assert.Equal("http://localhost:8080/po.asmx", support.ResourceUrl);
            Assert.Equal("pp-user", support.PersonalProfile.Login);
            Assert.Equal("pp-pass", support.PersonalProfile.Password);
            Assert.Equal(2, read.LoginsSettings.Logins.Count);
            Assert.True(read.ProxySettings.IsManualProxySettings);
            Assert.Equal(new Uri("http://proxy.local:3128/"), read.ProxySettings.ManualSettings.GetUri());
            Assert.Equal("proxy-user", read.ProxySettings.ManualSettings.UserName);
            Assert.Equal("proxy-pass", read.ProxySettings.ManualSettings.Password);
        }

        [Fact]
        public void VersionOneStoreIsPatchedToVersionTwoAfterItsBackup()
        {
            // A first-version file: old environment numbers (6 = Production), WebServiceUrl and the
            // personal profile as two flat values.
            var fileName = new CustomFileStorageProvider().ApplicationSettingsFilePath;
            // The folder is created here because the XML is saved straight to a path inside it.
            Directory.CreateDirectory(_folder);
            // The logins are JSON text held inside the LoginsSettings XML element, with passwords
            // already encrypted.
            var logins = "{\"Logins\":[" +
                "{\"PostOfficeType\":6,\"Name\":\"clinic\",\"Password\":\"" + "s3cret".Encrypt() + "\",\"Licenses\":[\"MF1\"]," +
                "\"PersonalProfileLogin\":\"pp-user\",\"PersonalProfilePassword\":\"" + "pp-pass".Encrypt() + "\",\"WebServiceUrl\":null}," +
                "{\"PostOfficeType\":31,\"Name\":\"support\",\"Password\":\"" + "pa55".Encrypt() + "\",\"Licenses\":[]," +
                "\"PersonalProfileLogin\":null,\"PersonalProfilePassword\":null,\"WebServiceUrl\":\"http://localhost:8080/po.asmx\"}]}";
            new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("Settings",
                new System.Xml.Linq.XElement("SettingsVersion", "1"),
                new System.Xml.Linq.XElement("IsDebug", "False"),
                new System.Xml.Linq.XElement("CountOfParallelThreads", "8"),
                new System.Xml.Linq.XElement("LoginsSettings", logins))).Save(fileName);

            var repository = new ConnectivitySettingsFileRepository();
            repository.ReadFromRepository();
            // A version 1 file reports IsNewVersion until PatchStorageVersion has run.
            Assert.True(repository.IsNewVersion());
            repository.PatchStorageVersion();

            // The backup goes under backup/<old version>/ with the same file name, and it still
            // holds the version 1 content.
            var backup = Path.Combine(_folder, "backup", "1", Path.GetFileName(fileName));
            Assert.Contains("<SettingsVersion>1</SettingsVersion>", File.ReadAllText(backup));

            var reader = new ConnectivitySettingsFileRepository();
            reader.ReadFromRepository();
            Assert.Equal(2, reader.Storage.Version);
            Assert.False(reader.IsNewVersion());
            // Values outside the logins, such as CountOfParallelThreads 8, survive the patch.
            Assert.Equal(8, reader.ConnectivitySettings.CountOfParallelThreads);
            // The old number 6 is read as Production after the patch. The flat
            // PersonalProfileLogin and PersonalProfilePassword values end up in PersonalProfile.
            var production = reader.ConnectivitySettings.LoginsSettings.Find(PostOfficeEnvironmentTypeEnum.Production, "clinic");
            Assert.Equal("s3cret", production.Password);
            Assert.Equal(new[] { "MF1" }, production.Licenses);
            Assert.Equal("pp-user", production.PersonalProfile.Login);
            Assert.Equal("pp-pass", production.PersonalProfile.Password);
            var support = reader.ConnectivitySettings.LoginsSettings.Find(PostOfficeEnvironmentTypeEnum.HaadSupportCustom, "support");
            // The old WebServiceUrl value now appears as ResourceUrl.
            Assert.Equal("http://localhost:8080/po.asmx", support.ResourceUrl);
        }
    }
}
