/*
 * Supplies OBTATIA XML repositories and the schema location to the shared XmlRepositoryFactory. It
 * handles five transaction types itself and passes every other type to the base implementation.
 * The schema folder path is built on first request and then kept.
 */
using System;
using System.IO;
using Galvelin.Connect.Services.Obtatia.Repositories.Xml;
using Galvelin.Connect.Services.Repositories.Xml;

namespace Galvelin.Connect.Services.Obtatia.Repositories
{
    /// <summary>
    /// Chooses the XML repository for OBTATIA transaction types and sets where the OBTATIA schemas are
    /// found.
    /// </summary>
    public class ObtatiaXmlRepositoryFactory : XmlRepositoryFactory
    {
        public override string SchemaFolder
        {
            get
            {
                // A non-blank _schemaFolder is returned unchanged; only a null or whitespace value
                // causes the default path to be built and stored.
                if (!string.IsNullOrWhiteSpace(_schemaFolder))
                    return _schemaFolder;

                // Built under the shared public documents folder, ending in
                // Galvelin\GCF\Schemas\OBTATIA.
                _schemaFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments),
                    "Galvelin",
                    "GCF",
                    "Schemas",
                    "OBTATIA"
                );

                return _schemaFolder;
            }
        }

        /// <summary>
        /// Each call creates a new repository instance, and any type not listed falls back to
        /// base.GetXmlRepository.
        /// </summary>
        protected override IXmlRepository GetXmlRepository(TransactionTypeEnum transactionType)
        {
            switch (transactionType)
            {
                case TransactionTypeEnum.PersonRegister:
                    return new PersonRegisterXmlRepository();
                case TransactionTypeEnum.ObtatiaClaimSubmit:
                    return new ObtatiaClaimSubmissionXmlRepository();
                case TransactionTypeEnum.ObtatiaRemittanceAdvice:
                    return new ObtatiaRemittanceAdviceXmlRepository();
                case TransactionTypeEnum.RxRequest:
                    return new RxRequestXmlRepository();
                case TransactionTypeEnum.MemberRegister:
                    return new MemberRegisterXmlRepository();
            }

            return base.GetXmlRepository(transactionType);
        }
    }
}
