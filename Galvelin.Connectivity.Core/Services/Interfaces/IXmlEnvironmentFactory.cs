using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Connectivity.Core.Services.Interfaces
{
    /// <summary>
    /// Chooses the XML generator and repository factories for a login's environment.
    /// </summary>
    public interface IXmlEnvironmentFactory
    {
        IXmlGeneratorFactory CreateXmlGeneratorFactory(PostOfficeLogin login);

        IXmlRepositoryFactory CreateXmlRepositoryFactory(PostOfficeLogin login);
    }
}
