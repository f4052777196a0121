/*
 * Turns a prior authorization transaction into UTF-8 XML bytes. GenerateXmlDocument accepts only a
 * DohPostOfficeTransaction whose type is PriorAuthorization and requires a document root and at
 * least one root object. It writes the first root object as an Authorization element: ids,
 * optional denial code, start and end with time, and optional comments. Then it adds one activity
 * element per activity from CreateRaActivityNode.
 */
using System;
using System.Text;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services.Repositories.Xml.Generators
{

    /// <summary>
    /// Builds prior authorization XML: one Authorization node with the payer's answer and its
    /// activities, written as in a remittance.
    /// </summary>
    public class PriorAuthorizationXmlGenerator : XmlGeneratorBase
    {
        public PriorAuthorizationXmlGenerator(string callerProductName) : base(callerProductName)
        {
        }

        public override byte[] GenerateXml(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null)
        {
            var xmlString = GenerateXmlAsString(transaction, originalTransaction);
            return Encoding.UTF8.GetBytes(xmlString);
        }

        protected override XDocument GenerateXmlDocument(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null)
        {
            transaction.ThrowIfNull("transaction");

            var priorAuthorizationTransaction = transaction as DohPostOfficeTransaction;
            // The class test alone is not enough here. A DohPostOfficeTransaction whose type is
            // anything but PriorAuthorization is also rejected.
            if (priorAuthorizationTransaction == null || transaction.TransactionType.Value != TransactionTypeEnum.PriorAuthorization)
            {
                throw new Exception(string.Format(ERROR_UNABLE_TO_GENERATE_TRANSACTION, transaction.TransactionType.Value.ToTransactionTypeAsString(), transaction.GetType()));
            }

            var xmlDocument = CreateXmlDocument(transaction, originalTransaction);
            if (xmlDocument.Root == null)
            {
                throw new NullReferenceException(XML_CREATED_WITHOUT_ROOT);
            }

            if ((priorAuthorizationTransaction.RootObjects == null) || (priorAuthorizationTransaction.RootObjects.Count <= 0))
            {
                throw new Exception(TRANSACTION_HAS_NO_AUTHORIZATION);
            }

            // Only the first root object is written; any further ones are ignored.
            var authorization = priorAuthorizationTransaction.RootObjects[0];
            var authorizationNode = new XElement(AuthorizationXmlNodes.NODE_AUTHORIZATION);
            // The node is attached to the root before it is filled. Children added afterwards
            // still appear in the output because the root holds this same XElement.
            xmlDocument.Root.Add(authorizationNode);

            authorizationNode.Add(new XElement(AuthorizationXmlNodes.NODE_ID, authorization.Id));
            authorizationNode.Add(new XElement(AuthorizationXmlNodes.NODE_ID_PAYER, authorization.IdPayer));
            authorizationNode.AddOptionalElement(AuthorizationXmlNodes.NODE_DENIAL_CODE, authorization.DenialCode);
            // Start and End are required and are written day-first with 24-hour time, for example
            // 31/01/2020 13:45.
            authorizationNode.Add(new XElement(AuthorizationXmlNodes.NODE_START, authorization.Start.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
            authorizationNode.Add(new XElement(AuthorizationXmlNodes.NODE_END, authorization.End.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
            authorizationNode.AddOptionalElement(AuthorizationXmlNodes.NODE_COMMENTS, authorization.Comments);

            // HasActivity guards the loop; without activities, the Authorization ends after
            // Comments.
            if (authorization.HasActivity())
            {
                foreach (var activity in authorization.Activities)
                {
                    authorizationNode.Add(CreateRaActivityNode(activity, true));
                }
            }

            return xmlDocument;
        }
    }

}
