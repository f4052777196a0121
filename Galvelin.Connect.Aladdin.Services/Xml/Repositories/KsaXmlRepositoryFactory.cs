/*
 * Gives the KSA variant of the XML repository factory. It points schema lookups at a KSA folder
 * and hands encounter submissions to EncounterSubmissionXmlRepository, leaving every other
 * transaction type to the base factory.
 */
using System;
using System.IO;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Aladdin.Services.Xml.Repositories
{
    public class KsaXmlRepositoryFactory : XmlRepositoryFactory
    {
        public override string SchemaFolder
        {
            get
            {
                // The path is built once under the machine's common documents folder and cached in
                // _schemaFolder; a null or whitespace value is rebuilt on the next read.
                return string.IsNullOrWhiteSpace(_schemaFolder)
                           ? _schemaFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "Galvelin", "GCF", "Schemas", "KSA")
                           : _schemaFolder;
            }
        }

        protected override IXmlRepository GetXmlRepository(TransactionTypeEnum transactionType)
        {
            switch(transactionType)
            {
                case TransactionTypeEnum.EncounterSubmission:
                    return new EncounterSubmissionXmlRepository();
            }

            return base.GetXmlRepository(transactionType);
        }
    }
}
