/*
 * Turns a PriorRequestTransaction into UTF-8 XML bytes. After the null, class, root and
 * root-object checks, GenerateXmlDocument writes the first root object as an Authorization
 * element. It holds the type text, ids, member, payer and Emirates id and order date, then at most
 * one Encounter, the diagnoses, and the activities with their observations. A resubmission element
 * comes last. The node-building helpers are inherited from XmlGeneratorBase.
 */
using System;
using System.Text;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions.Haad;

namespace Galvelin.Connect.Services.Repositories.Xml.Generators
{

    /// <summary>
    /// Builds prior request XML: one Authorization node with its encounter, diagnoses, activities
    /// (with their observations) and resubmission.
    /// </summary>
    public class PriorRequestXmlGenerator : XmlGeneratorBase
    {
        public PriorRequestXmlGenerator(string callerProductName) : base(callerProductName)
        {
        }

        public override byte[] GenerateXml(Transactions.PostOfficeTransaction transaction, Transactions.PostOfficeTransaction originalTransaction = null)
        {
            var xmlString = GenerateXmlAsString(transaction, originalTransaction);
            return Encoding.UTF8.GetBytes(xmlString);
        }

        protected override XDocument GenerateXmlDocument(Transactions.PostOfficeTransaction transaction, Transactions.PostOfficeTransaction originalTransaction = null)
        {
            transaction.ThrowIfNull("transaction");

            // A transaction of any other class is rejected with its type text and class name
            // before any XML is built.
            var priorRequestTransaction = transaction as PriorRequestTransaction;
            if (priorRequestTransaction == null)
            {
                throw new Exception(string.Format(ERROR_UNABLE_TO_GENERATE_TRANSACTION, transaction.TransactionType.Value.ToTransactionTypeAsString(), transaction.GetType()));
            }

            // Because the document is created first, a missing root is reported before the
            // empty-authorization check.
            var xmlDocument = CreateXmlDocument(transaction, originalTransaction);
            if (xmlDocument.Root == null)
            {
                throw new NullReferenceException(XML_CREATED_WITHOUT_ROOT);
            }

            // A prior request carries a single authorization, the first root object.
            if (!priorRequestTransaction.HasRootObjects())
            {
                throw new Exception(TRANSACTION_HAS_NO_AUTHORIZATION);
            }

            var authorization = priorRequestTransaction.RootObjects[0];
            var authorizationNode = new XElement(AuthorizationXmlNodes.NODE_AUTHORIZATION);
            xmlDocument.Root.Add(authorizationNode);

            // Type is written as the text from ToAuthorizationTypeAsString, while the encounter
            // Type below is written as its number.
            authorizationNode.Add(new XElement(AuthorizationXmlNodes.NODE_TYPE, authorization.Type.Value.ToAuthorizationTypeAsString()));
            authorizationNode.Add(new XElement(AuthorizationXmlNodes.NODE_ID, authorization.Id));
            // IdPayer is optional here. MemberId, PayerId and the Emirates id are always added,
            // and a null value gives an empty element.
            authorizationNode.AddOptionalElement(AuthorizationXmlNodes.NODE_ID_PAYER, authorization.IdPayer);
            authorizationNode.Add(new XElement(AuthorizationXmlNodes.NODE_MEMBER_ID, authorization.Member.Id));
            authorizationNode.Add(new XElement(AuthorizationXmlNodes.NODE_PAYER_ID, authorization.PayerId));
            authorizationNode.Add(new XElement(AuthorizationXmlNodes.NODE_EMIRATES_ID_NUMBER, authorization.Member.EmiratesIdNumber));
            // DateOrdered is written day-first without time, for example 31/01/2020.
            authorizationNode.Add(new XElement(AuthorizationXmlNodes.NODE_DATE_ORDERED, authorization.DateOrdered.Value.ToFormattedString("dd/MM/yyyy")));

            if (authorization.HasEncounter())
            {
                // Only the first encounter is written, even when the list holds more.
                var encounter = authorization.Encounters[0];
                var encounterNode = new XElement(EncounterXmlNodes.NODE_ENCOUNTER);
                encounterNode.Add(new XElement(EncounterXmlNodes.NODE_FACILITY_ID, encounter.FacilityId));
                // Encounter Type is written as its int value. Start and End are added only when
                // set, each with 24-hour time such as 31/01/2020 13:45.
                encounterNode.Add(new XElement(EncounterXmlNodes.NODE_TYPE, (int)encounter.Type.Value));
                if (encounter.Start.Value.HasValue)
                {
                    encounterNode.Add(new XElement(EncounterXmlNodes.NODE_START, encounter.Start.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
                }
                if (encounter.End.Value.HasValue)
                {
                    encounterNode.Add(new XElement(EncounterXmlNodes.NODE_END, encounter.End.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
                }
                authorizationNode.Add(encounterNode);
            }

            if (authorization.HasDiagnosis())
            {
                foreach (var diagnosis in authorization.Diagnoses)
                {
                    authorizationNode.Add(CreateDiagnosisNode(diagnosis));
                }
            }

            if (authorization.HasActivity())
            {
                foreach (var activity in authorization.Activities)
                {
                    // The activity node is filled with its observations before it is attached, so
                    // each activity's observations sit inside it.
                    var activityNode = CreateActivityNode(activity, true);
                    if (activity.HasObservation())
                    {
                        foreach (var observation in activity.Observations)
                        {
                            // Uninitialized observations give null, which Add skips.
                            activityNode.Add(CreateObservationNode(observation));
                        }
                    }
                    authorizationNode.Add(activityNode);
                }
            }

            // CreateResubmissionNode is called for every authorization after the activities, so
            // its element is the last child.
            authorizationNode.Add(CreateResubmissionNode(authorization));

            return xmlDocument;
        }
    }

}
