/*
 * Turns an ObtatiaRemittanceAdviceTransaction into remittance-advice XML and returns it as UTF-8
 * bytes. GenerateXmlDocument makes the same checks as claim submission: a non-null transaction of
 * the right type, a document with a root, and at least one claim. It then appends one claim
 * element per root object, each holding its encounter and activity elements from the Ra-prefixed
 * builders. The original transaction is only passed on to CreateXmlDocument and is never paired
 * with individual claims or activities.
 */
using System;
using System.Text;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Obtatia.Extensions;
using Galvelin.Connect.Services.Obtatia.Extensions;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Extensions;


namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml.Generators
{
    public class ObtatiaRemittanceAdviceXmlGenerator : XmlGeneratorBase
    {
        public ObtatiaRemittanceAdviceXmlGenerator(string callerProductName)
            : base(callerProductName)
        {
        }

        /// <summary>
        /// Encodes the string that GenerateXmlAsString produces for the same arguments as UTF-8.
        /// </summary>
        public override byte[] GenerateXml(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null)
        {
            string remittanceAdviceXml = GenerateXmlAsString(transaction, originalTransaction);
            byte[] remittanceAdviceXmlAsBytes = Encoding.UTF8.GetBytes(remittanceAdviceXml);
            return remittanceAdviceXmlAsBytes;
        }

        protected override XDocument GenerateXmlDocument(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null)
        {
            transaction.ThrowIfNull("transaction");

            var obtatiaRemittanceAdviceTransaction = transaction as ObtatiaRemittanceAdviceTransaction;
            // Rejects any transaction whose runtime type is not a remittance-advice transaction,
            // and names both its transaction type and its actual type.
            if (obtatiaRemittanceAdviceTransaction == null)
            {
                throw new Exception(
                    string.Format(
                        "Unable to generate {0} transaction from object of type {1}.",
                        transaction.TransactionType.Value.ToTransactionTypeAsString(),
                        transaction.GetType()
                    )
                );
            }

            XDocument obtatiaRemittanceAdviceXmlDocument = CreateXmlDocument(transaction, originalTransaction);

            if (obtatiaRemittanceAdviceXmlDocument == null)
            {
                throw new NullReferenceException("Xml document is null.");
            }

            if (obtatiaRemittanceAdviceXmlDocument.Root == null)
            {
                throw new NullReferenceException("Xml document is created without root.");
            }

            // An empty or missing claim list throws instead of producing a document with no
            // claims.
            if (obtatiaRemittanceAdviceTransaction.RootObjects == null || obtatiaRemittanceAdviceTransaction.RootObjects.Count <= 0)
            {
                throw new Exception("Transaction has no claim.");
            }

            foreach (var claim in obtatiaRemittanceAdviceTransaction.RootObjects)
            {
                // Unlike claim submission, no diagnosis, observation, resubmission or contract
                // children are added here; only encounters and activities go under each claim.
                XElement claimNode = CreateRaClaimNode(claim);
                obtatiaRemittanceAdviceXmlDocument.Root.Add(claimNode);

                if (claim.HasEncounter())
                {
                    foreach (var encounter in claim.Encounters)
                    {
                        XElement encounterNode = CreateRaEncounterNode(encounter);
                        claimNode.Add(encounterNode);
                    }
                }                

                if (claim.HasActivity())
                {
                    foreach (var activity in claim.Activities)
                    {
                        // Each activity is built without an original activity, so no correction
                        // data reaches it.
                        XElement activityNode = CreateRaActivityNode(activity, false);

                        claimNode.Add(activityNode);
                    }
                }
            }            

            return obtatiaRemittanceAdviceXmlDocument;
        }
    }
}
