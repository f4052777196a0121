using System;
using System.Linq;
using Galvelin.Connect;
using Xunit;
using ModelEnvironment = Galvelin.Connect.Entities.PostOfficeEnvironment;
using ScreenEnvironment = Galvelin.Submission.UI.PostOfficeLogins.PostOfficeEnvironment;

namespace Galvelin.Tests.MainWindow
{
    public class PostOfficeEnvironmentTests
    {
        /// <summary>
        /// The screens (Galvelin.Submission) and the connectors and XML services (Galvelin.Connect) sort every environment into the
        /// same regulator, the DOH and KSA environments logins are made with included.
        /// </summary>
        [Fact]
        public void ScreensAndModelSortEveryEnvironmentIntoTheSameRegulator()
        {
            foreach (var environment in Enum.GetValues(typeof(PostOfficeEnvironmentTypeEnum)).Cast<PostOfficeEnvironmentTypeEnum>())
            {
                Assert.Equal(ModelEnvironment.IsHaadEnvironment(environment), ScreenEnvironment.IsHaadEnvironment(environment));
                Assert.Equal(ModelEnvironment.IsKsaEnvironment(environment), ScreenEnvironment.IsKsaEnvironment(environment));
                Assert.Equal(ModelEnvironment.IsObtatiaEnvironment(environment), ScreenEnvironment.IsObtatiaEnvironment(environment));
            }

            Assert.True(ScreenEnvironment.IsHaadEnvironment(PostOfficeEnvironmentTypeEnum.Doh));
            Assert.True(ScreenEnvironment.IsKsaEnvironment(PostOfficeEnvironmentTypeEnum.KsaCitcProduction));
        }
    }
}
