/*
 * Chooses the XML generator for a transaction type: encounter submissions get a new
 * EncounterSubmissionXmlGenerator carrying the caller product name, and every other type goes to
 * the base factory.
 */
using Galvelin.Connect.Aladdin.Services.Xml.Generators;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connect;

namespace Galvelin.Connect.Aladdin.Services.Xml.Generators
{
    public class KsaXmlGeneratorFactory : XmlGeneratorFactory
    {
        protected override XmlGeneratorBase GetXmlGenerator(TransactionTypeEnum transactionType, string callerProductName)
        {
            switch (transactionType)
            {
                case TransactionTypeEnum.EncounterSubmission:
                    return new EncounterSubmissionXmlGenerator(callerProductName);
            }

            // Reached for every transaction type that the switch above does not return for.
            return base.GetXmlGenerator(transactionType, callerProductName);
        }
    }
}
