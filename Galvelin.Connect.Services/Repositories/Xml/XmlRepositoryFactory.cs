/*
 * Concrete factory that locates the schema folder, unwraps zipped input, picks a repository from
 * the XML root and records the received file on the resulting transaction. Both GetTransaction
 * overloads follow the same order: unzip, optionally validate, parse, then attach the file
 * details. The validating overload stops and returns a null transaction when schema errors are
 * found.
 */
using Galvelin.Common.Services.ZipArchivingService;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    public class XmlRepositoryFactory : XmlRepositoryFactoryBase, IXmlRepositoryFactory
    {
        public override string SchemaFolder
        {
            get
            {
                // The path is built once and cached in _schemaFolder. A blank cached value counts
                // as unset and is rebuilt.
                if (!string.IsNullOrWhiteSpace(_schemaFolder))
                {
                    return _schemaFolder;
                }

                // The path ends in Galvelin, GCF, Schemas, HAAD, under the machine-wide common
                // documents folder.
                _schemaFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments),
                    "Galvelin",
                    "GCF",
                    "Schemas",
                    "HAAD");
                return _schemaFolder;
            }
        }

        public PostOfficeTransaction GetTransaction(byte[] xmlFileContent, string xmlFileName)
        {
            string originalFileName;
            // originalFileName stays null for plain XML and is set by the unzip step only for ZIP
            // input.
            byte[] fileContenet = UnzipFileContentIfNeccessary(xmlFileContent, xmlFileName, out originalFileName);

            PostOfficeTransaction transaction = GetTransactionFromByteArray(fileContenet);

            // The transaction stores the content and name exactly as received, zipped or not. The
            // unzipped bytes are used only for parsing.
            FinalTransactionSetup(transaction, xmlFileContent, xmlFileName, originalFileName);

            return transaction;
        }

        public PostOfficeTransaction GetTransaction(byte[] xmlFileContent, string xmlFileName, out ValidationErrorsCollection validationErrors)
        {
            string originalFileName;
            byte[] fileContenet = UnzipFileContentIfNeccessary(xmlFileContent, xmlFileName, out originalFileName);

            // Validation runs on the already unzipped bytes, so no file name is passed and
            // ValidateXml does not unzip again.
            validationErrors = ValidateXml(fileContenet);
            // A null collection means validation passed. When errors are found, the caller gets
            // null and reads the reasons from validationErrors.
            if (validationErrors != null && validationErrors.HasError())
            {
                return null;
            }

            PostOfficeTransaction transaction = GetTransactionFromByteArray(fileContenet);

            FinalTransactionSetup(transaction, xmlFileContent, xmlFileName, originalFileName);

            return transaction;
        }

        protected override IXmlRepository GetXmlRepository(TransactionTypeEnum transactionType)
        {
            // Each call returns a new repository instance. Any type not listed returns null, which
            // the base class turns into a not-supported exception.
            switch (transactionType)
            {
                case TransactionTypeEnum.ClaimSubmission:
                    return new ClaimSubmissionXmlRepository();
                case TransactionTypeEnum.RemittanceAdvice:
                    return new RemittanceAdviceXmlRepository();
                case TransactionTypeEnum.PriorRequest:
                    return new PriorRequestXmlRepository();
                case TransactionTypeEnum.PriorAuthorization:
                    return new PriorAuthorizationXmlRepository();
                case TransactionTypeEnum.PersonRegister:
                    return new PersonRegisterXmlRepository();
                default:
                    return null;
            }
        }
    }
}
