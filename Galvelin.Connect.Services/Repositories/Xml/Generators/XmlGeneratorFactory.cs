/*
 * Picks an XML generator for a transaction's type and runs it. The resulting bytes and the
 * transaction's metadata are wrapped in a PostOfficeFile. The transaction and its file name are
 * validated before any generator is created. A new generator is made for each call, so no
 * generator state carries between files.
 */
using Galvelin.Common.Extensions;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services.Repositories.Xml.Generators
{
    public class XmlGeneratorFactory : IXmlGeneratorFactory
    {
        public PostOfficeFile GetPostOfficeFile(PostOfficeTransaction transaction
                                                , string callerProductName
                                                , PostOfficeTransaction originalTransaction = null)
        {
            transaction.ThrowIfNull("transaction", "Transaction must be initialize to generate xml file for.");

            // A blank file name is rejected before any XML is generated.
            if (string.IsNullOrWhiteSpace(transaction.TransactionFileName))
            {
                throw new System.ArgumentException("Transaction file name must be initialized.");
            }

            XmlGeneratorBase xmlGenerator = GetXmlGenerator(transaction.TransactionType, callerProductName);
            // GetXmlGenerator is virtual, so a derived factory may return null; this turns that
            // case into an ArgumentException. The base version throws instead for unknown types.
            if (xmlGenerator == null)
            {
                throw new System.ArgumentException(string.Format("Transaction {0} is not supported.", transaction.TransactionType));
            }

            return new PostOfficeFile
            {
                Content = xmlGenerator.GenerateXml(transaction, originalTransaction),
                Id = transaction.Id,
                Name = FileExtension.GetFileNameWithExtension(transaction.TransactionFileName, FileExtensionType.Xml),
                SenderId = transaction.SenderId,
                ReceiverId = transaction.ReceiverId,
                TransactionDate = transaction.TransactionDate,
                RecordCount = transaction.RecordCount,
                DispositionFlag = transaction.DispositionFlag
            };
        }

        /// <summary>
        /// Five transaction types are mapped to generators, and each call creates a fresh instance
        /// with the caller's product name. Any other type throws a plain Exception rather than an
        /// ArgumentException.
        /// </summary>
        protected virtual XmlGeneratorBase GetXmlGenerator(TransactionTypeEnum transactionType, string callerProductName)
        {
            switch (transactionType)
            {
                case TransactionTypeEnum.ClaimSubmission:
                    return new ClaimSubmissionXmlGenerator(callerProductName);

                case TransactionTypeEnum.RemittanceAdvice:
                    return new RemittanceAdviceXmlGenerator(callerProductName);

                case TransactionTypeEnum.PriorRequest:
                    return new PriorRequestXmlGenerator(callerProductName);

                case TransactionTypeEnum.PriorAuthorization:
                    return new PriorAuthorizationXmlGenerator(callerProductName);

                case TransactionTypeEnum.PersonRegister:
                    return new PersonRegisterXmlGenerator(callerProductName);

                default:
                    throw new System.Exception("Transaction " + transactionType.ToTransactionTypeAsString() + " is not supported.");
            }
        }
    }
}
