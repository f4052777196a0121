/*
 * Builds remittance advice XML from a RemittanceAdviceTransaction and returns it as UTF-8 bytes.
 * The input and base document checks match the claim submission generator. Then one claim element
 * per root object is appended, with its encounter and activity children. Unlike claim submission,
 * claims and activities are not paired with an original transaction.
 */
using System;
using System.Text;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Transactions.Haad;

namespace Galvelin.Connect.Services.Repositories.Xml.Generators
{

    public class RemittanceAdviceXmlGenerator : XmlGeneratorBase
    {
        public RemittanceAdviceXmlGenerator(string callerProductName) : base(callerProductName)
        {
        }

        public override byte[] GenerateXml(Transactions.PostOfficeTransaction transaction, Transactions.PostOfficeTransaction originalTransaction = null)
        {
            var xmlString = GenerateXmlAsString(transaction, originalTransaction);
            return Encoding.UTF8.GetBytes(xmlString);
        }

        protected override XDocument GenerateXmlDocument(Transactions.PostOfficeTransaction transaction, Transactions.PostOfficeTransaction originalTransaction = null)
        {
            // Checked before the cast because the type error message reads the transaction's type.
            transaction.ThrowIfNull("transaction");

            var remittanceAdviceTransaction = transaction as RemittanceAdviceTransaction;
            if (remittanceAdviceTransaction == null)
            {
                throw new Exception(string.Format(ERROR_UNABLE_TO_GENERATE_TRANSACTION, transaction.TransactionType.Value.ToTransactionTypeAsString(), transaction.GetType()));
            }

            // Here the original transaction is passed only to the base document builder.
            var xmlDocument = CreateXmlDocument(transaction, originalTransaction);
            if (xmlDocument == null)
            {
                throw new NullReferenceException(ERROR_XML_DOCUMENT_IS_NULL);
            }

            if (xmlDocument.Root == null)
            {
                throw new NullReferenceException(XML_CREATED_WITHOUT_ROOT);
            }

            // An empty or null claim list throws, so the output always has at least one claim.
            if ((remittanceAdviceTransaction.RootObjects == null) || (remittanceAdviceTransaction.RootObjects.Count <= 0))
            {
                throw new Exception(TRANSACTION_HAS_NO_CLAIM);
            }

            foreach (var DohRootObject in remittanceAdviceTransaction.RootObjects)
            {

                // The claim node is attached to the root before its children; its encounters and
                // then its activities follow.
                XElement raClaimNode = CreateRaClaimNode(DohRootObject);
                xmlDocument.Root.Add(raClaimNode);

                if (DohRootObject.HasEncounter())
                {
                    foreach (var encounter in DohRootObject.Encounters)
                    {
                        XElement raEncounterNode = CreateRaEncounterNode(encounter);
                        raClaimNode.Add(raEncounterNode);
                    }
                }

                if (DohRootObject.HasActivity())
                {
                    foreach (var activity in DohRootObject.Activities)
                    {
                        // No original activity is passed here, so each activity is built from its
                        // current values only.
                        XElement raActivityNode = CreateRaActivityNode(activity, true);
                        raClaimNode.Add(raActivityNode);
                    }
                }
            }

            return xmlDocument;
        }
    }

}
