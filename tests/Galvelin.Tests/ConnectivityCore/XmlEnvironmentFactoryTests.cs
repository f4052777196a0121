/*
 * Checks that the environment factory chooses the XML repository factory from the login's
 * environment, with DOH, KSA CITC production and Obtatia production each mapped to a different
 * factory type.
 */
using Galvelin.Connect;
using Galvelin.Connect.Aladdin.Services.Xml.Repositories;
using Galvelin.Connect.Services.Obtatia.Repositories;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Services;
using Xunit;

namespace Galvelin.Tests.ConnectivityCore
{
    public class XmlEnvironmentFactoryTests
    {
        [Theory]
        [InlineData(PostOfficeEnvironmentTypeEnum.Doh, typeof(XmlRepositoryFactory))]
        [InlineData(PostOfficeEnvironmentTypeEnum.KsaCitcProduction, typeof(KsaXmlRepositoryFactory))]
        [InlineData(PostOfficeEnvironmentTypeEnum.ObtatiaProduction, typeof(ObtatiaXmlRepositoryFactory))]
        public void LoginsOfEachRegulatorReadTheirOwnFiles(PostOfficeEnvironmentTypeEnum environment, System.Type expected)
        {
            // Only the environment varies between cases; the name and password are the same in
            // every case.
            var login = new PostOfficeLogin(environment, "clinic", "secret");

            Assert.IsType(expected, new XmlEnvironmentFactory().CreateXmlRepositoryFactory(login));
        }
    }
}
