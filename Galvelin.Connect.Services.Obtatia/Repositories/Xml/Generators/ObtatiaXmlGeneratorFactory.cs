/*
 * Maps a transaction type to the XML generator for it. Claim submission and remittance advice get
 * the Obtatia generators, member register gets MemberRegisterXmlGenerator, and every other type
 * falls back to the base factory's choice.
 */
using Galvelin.Connect.Services.Repositories.Xml.Generators;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml.Generators
{
    public class ObtatiaXmlGeneratorFactory : XmlGeneratorFactory
    {
        protected override XmlGeneratorBase GetXmlGenerator(TransactionTypeEnum transactionType, string callerProductName)
        {
            switch (transactionType)
            {
                case TransactionTypeEnum.ClaimSubmission:
                    // Each call creates a new generator carrying the caller product name; nothing
                    // is cached between calls.
                    return new ObtatiaClaimSubmissionXmlGenerator(callerProductName);

                case TransactionTypeEnum.RemittanceAdvice:
                    return new ObtatiaRemittanceAdviceXmlGenerator(callerProductName);

                case TransactionTypeEnum.MemberRegister:
                    return new MemberRegisterXmlGenerator(callerProductName);

                default:
                    return base.GetXmlGenerator(transactionType, callerProductName);
            }
        }
    }
}
