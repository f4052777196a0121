/*
 * Validates XML file content through a repository factory and returns null when there is no
 * content.
 */
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Services.Repositories.Xml;

namespace Wolverine.Services
{
    public static class XmlSchemaValidator
    {
        public static ValidationErrorsCollection Validate<T>(T xmlRepositoryFactory, byte[] fileContent, string fileName = null) where T : IXmlRepositoryFactory
        {
            // Null content returns before the factory is checked, so a null factory goes
            // unreported in that case.
            if (fileContent == null)
                return null;

            xmlRepositoryFactory.ThrowIfNull();

            return xmlRepositoryFactory.ValidateXml(fileContent, fileName);
        }
    }
}
