/*
 * Checks that the login list treats environment type plus name as a login's identity: a duplicate
 * is dropped when added, Update copies edited values into the stored login, and Remove finds a
 * login by the same key.
 */
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Settings;
using Xunit;

namespace Galvelin.Tests.ConnectivitySettings
{
    public class PostOfficeLoginsSettingsTests
    {
        [Fact]
        public void FirstOfTwoLoginsWithTheSameTypeAndNameIsKept()
        {
            var settings = new PostOfficeLoginsSettings();
            // " clinic " matches "clinic" once spaces are trimmed, so the second DOH login is
            // dropped. The UAT login has the same name but a different type, so it is kept.
            settings.AddLogins(new[]
            {
                new PostOfficeLogin(PostOfficeEnvironmentTypeEnum.Doh, "clinic", "first"),
                new PostOfficeLogin(PostOfficeEnvironmentTypeEnum.Doh, " clinic ", "second"),
                new PostOfficeLogin(PostOfficeEnvironmentTypeEnum.Uat, "clinic", "other type")
            });

            Assert.Equal(2, settings.Logins.Count);
            Assert.Equal("first", settings.Find(PostOfficeEnvironmentTypeEnum.Doh, "clinic").Password);
        }

        [Fact]
        public void UpdateAndRemoveFindTheStoredLoginByTypeAndName()
        {
            var settings = new PostOfficeLoginsSettings();
            var stored = new PostOfficeLogin(PostOfficeEnvironmentTypeEnum.HaadSupportCustom, "support", "old");
            stored.ResourceUrl = "http://localhost:8080/old.asmx";
            settings.Add(stored);

            var edited = new PostOfficeLogin(PostOfficeEnvironmentTypeEnum.HaadSupportCustom, "support", "new")
                .SetLicenses("MF1;MF2");
            edited.ResourceUrl = "http://localhost:8080/new.asmx";
            edited.PersonalProfile.Login = "pp-user";
            settings.Update(edited);

            // Update keeps the stored object and overwrites its values with the edited ones.
            Assert.Same(stored, settings.Logins[0]);
            Assert.Equal("new", stored.Password);
            Assert.Equal("http://localhost:8080/new.asmx", stored.ResourceUrl);
            Assert.Equal(new[] { "MF1", "MF2" }, stored.Licenses);
            Assert.Equal("pp-user", stored.PersonalProfile.Login);

            // The type differs, so nothing matches, and with addIfNotExists false nothing is
            // added.
            settings.Update(new PostOfficeLogin(PostOfficeEnvironmentTypeEnum.Doh, "support", "x"), addIfNotExists: false);
            Assert.Single(settings.Logins);

            // Matching uses only type and name; the password "any" plays no part.
            settings.Remove(new PostOfficeLogin(PostOfficeEnvironmentTypeEnum.HaadSupportCustom, "support", "any"));
            Assert.Empty(settings.Logins);
        }
    }
}
