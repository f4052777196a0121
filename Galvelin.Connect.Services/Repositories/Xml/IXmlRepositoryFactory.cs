/*
 * Contract for building transactions from XML file bytes and a file name, with one overload that
 * also returns validation errors. It also offers validation on its own and a read-only
 * SchemaFolder string.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    public interface IXmlRepositoryFactory
    {
        string SchemaFolder { get; }

        PostOfficeTransaction GetTransaction(Byte[] xmlFileContent, String xmlFileName);

        PostOfficeTransaction GetTransaction(Byte[] xmlFileContent, String xmlFileName, out ValidationErrorsCollection validationErrors);

        ValidationErrorsCollection ValidateXml(Byte[] fileContent, String fileName = null);
    }
}
