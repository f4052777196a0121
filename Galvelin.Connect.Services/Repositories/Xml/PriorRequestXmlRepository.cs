/*
 * Turns a prior-request XML document into a PriorRequestTransaction holding one DohRootObject
 * built from the root's first Authorization element. ParseXml reads the header through the base
 * class and adds the root object before checking whether the Authorization element exists. It then
 * fills the type, IDs, member, payer and order date, and hands the nested encounter, diagnoses,
 * activities and resubmission to their parsers. Unlike the claim parser, this class reads every
 * activity field itself and has its own single-encounter and resubmission parsing. Scalar fields
 * come from the first child element with the matching name.
 */
using Galvelin.Common.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    /// <summary>
    /// XML repository for loading prior-request transactions from new-style Doh XML files.
    /// </summary>
    /// <seealso cref="Galvelin.Connect.Services.Repositories.Xml.XmlRepositoryBase" />
    internal class PriorRequestXmlRepository : XmlRepositoryBase
    {
        #region Overrides

        /// <summary>
        /// Parse a Doh XML document and extract the contents as a transaction.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <returns>A <see cref="PostOfficeTransaction">transaction</see>.</returns>
        public override PostOfficeTransaction ParseXml(XDocument xmlDocument)
        {
            // Guards the argument so no transaction is created from a null document.
            xmlDocument.ThrowIfNull("xmlDocument");

            #region Classes

            var priorRequestTransaction = new PriorRequestTransaction();

            #endregion

            #region Header

            // Header fields are copied before the authorization is looked at, so they are present
            // even when the body is missing.
            this.ParseHeader(xmlDocument, priorRequestTransaction);

            #endregion

            #region Authorization

            // Element returns only the first Authorization child, so any further ones are ignored.
            var xElement = xmlDocument.Root.Element(AuthorizationXmlNodes.NODE_AUTHORIZATION);

            // Classes

            var authorization = new DohRootObject();    // HAAD Authorization
            // Added before the null check, so the returned transaction carries this root object
            // even when no Authorization element exists; in that case the object stays unfilled.
            priorRequestTransaction.AddRootObject(authorization);

            // Returning here skips every authorization parser, leaving only the header and the
            // empty root object.
            if (xElement == null)
            {
                // No authorization, nothing to parse
                return priorRequestTransaction;
            }

            // "Type" node

            authorization.Type = xElement.Elements(AuthorizationXmlNodes.NODE_TYPE).Select(x => x.Value).FirstOrDefault().ToSourceableAuthorizationType();

            // "ID" node

            authorization.Id = xElement.Elements(AuthorizationXmlNodes.NODE_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();

            // "IDPayer" node

            authorization.IdPayer = xElement.Elements(AuthorizationXmlNodes.NODE_ID_PAYER).Select(x => x.Value).FirstOrDefault().ToSourceableString();

            // "MemberID" node

            authorization.Member.Id = xElement.Elements(AuthorizationXmlNodes.NODE_MEMBER_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();

            // "PayerID" node

            authorization.PayerId = xElement.Elements(AuthorizationXmlNodes.NODE_PAYER_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();

            // "EmiratesIDNumber" node

            authorization.Member.EmiratesIdNumber = xElement.Elements(AuthorizationXmlNodes.NODE_EMIRATES_ID_NUMBER).Select(x => x.Value).FirstOrDefault().ToSourceableString();

            // "DateOrdered" node

            authorization.DateOrdered = xElement.Elements(AuthorizationXmlNodes.NODE_DATE_ORDERED).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy");

            // "Encounter" node (should occur once)

            this.ParseEncounter(authorization, xElement.Element(EncounterXmlNodes.NODE_ENCOUNTER));

            // "Diagnoses" node (should occur at least once)

            this.ParseDiagnoses(authorization, xElement.Elements(DiagnosisXmlNodes.NODE_DIAGNOSIS));

            // "Activity" node (should occur at least once)

            this.ParseActivities(authorization, xElement.Elements(ActivityXmlNodes.NODE_ACTIVITY));

            // "Resubmission" node (optional)

            this.ParseResubmission(authorization, xElement.Element(ResubmissionXmlNodes.NODE_RESUBMISSION));

            #endregion

            return priorRequestTransaction;
        }

        #endregion

        #region Sections

        /// <summary>
        /// Reads a single encounter from the first Encounter child and records only the facility,
        /// type, start and end. The encounter is attached to the authorization first and filled
        /// afterwards; Start and End use the base class's day-month-year hour-minute format.
        /// </summary>
        private void ParseEncounter(DohRootObject authorization, XElement encounterElement)
        {
            // With no Encounter element no encounter is added at all, rather than an empty one.
            if (encounterElement == null) return;

            // Class

            var encounter = new DohEncounter();
            authorization.AddEncounter(encounter);

            // "FacilityID" node

            encounter.FacilityId = encounterElement.Elements(EncounterXmlNodes.NODE_FACILITY_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();

            // "Type" node

            encounter.Type = encounterElement.Elements(EncounterXmlNodes.NODE_TYPE).Select(x => x.Value).FirstOrDefault().ToSourceableEncounterType();

            // "Start" node

            encounter.Start = encounterElement.Elements(EncounterXmlNodes.NODE_START).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime(DATE_TIME_FORMAT_DD_MM_YYYY_H_MM);

            // "End" node

            encounter.End = encounterElement.Elements(EncounterXmlNodes.NODE_END).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime(DATE_TIME_FORMAT_DD_MM_YYYY_H_MM);
        }

        /// <summary>
        /// Adds one DohActivity per Activity element, attaching it before reading ID, start, type,
        /// code, quantity, net and both clinicians, and then parses its observations. Start uses a
        /// literal "dd/MM/yyyy HH:mm" format. Unlike claim activities, no VAT or patient-share
        /// values are set here.
        /// </summary>
        private void ParseActivities(DohRootObject authorization, IEnumerable<XElement> activityElements)
        {
            // Elements() yields an empty sequence rather than null, so this guard only applies
            // when a caller passes null directly.
            if (activityElements == null) return;

            // "Activity" node

            foreach (var xElement in activityElements)
            {
                var activity = new DohActivity { };
                authorization.AddActivity(activity);

                // "ID" node

                activity.Id = xElement.Elements(ActivityXmlNodes.NODE_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // "Start" node

                activity.Start = xElement.Elements(ActivityXmlNodes.NODE_START).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy HH:mm");

                // "Type" node

                activity.Type = xElement.Elements(ActivityXmlNodes.NODE_TYPE).Select(x => x.Value).FirstOrDefault().ToSourceableActivityType();

                // "Code" node

                activity.Code = xElement.Elements(ActivityXmlNodes.NODE_CODE).Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // "Quantity" node

                activity.Quantity = xElement.Elements(ActivityXmlNodes.NODE_QUANTITY).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();

                // "Net" node

                activity.Net = xElement.Elements(ActivityXmlNodes.NODE_NET).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();

                // "OrderingClinician" node

                activity.OrderingClinician = xElement.Elements(ActivityXmlNodes.NODE_ORDERING_CLINICIAN).Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // "Clinician" node

                activity.Clinician = xElement.Elements(ActivityXmlNodes.NODE_CLINICIAN).Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // "Observation" node(s)

                this.ParseObservations(activity, xElement.Elements(ObservationXmlNodes.NODE_OBSERVATION));
            }
        }

        /// <summary>
        /// Fills the authorization's resubmission from the Resubmission element. Type and comment
        /// come from the first matching children, and an attachment is set only when its text has
        /// content.
        /// </summary>
        private void ParseResubmission(DohRootObject authorization, XElement resubmissionElement)
        {
            // Without a Resubmission element, the authorization's resubmission is left untouched.
            if (resubmissionElement == null) return;

            // "Type" node

            authorization.Resubmission.Type = resubmissionElement.Elements(ResubmissionXmlNodes.NODE_TYPE).Select(x => x.Value).FirstOrDefault().ToSourceableResubmissionType();

            // "Comment" node

            authorization.Resubmission.Comment = resubmissionElement.Elements(ResubmissionXmlNodes.NODE_COMMENT).Select(x => x.Value).FirstOrDefault().ToSourceableString();

            // "Attachment" node

            var contents = resubmissionElement.Elements(ResubmissionXmlNodes.NODE_ATTACHMENT).Select(x => x.Value).FirstOrDefault().Clear();
            // If the cleared attachment text is null, empty or only whitespace, no attachment is
            // set.
            if (!string.IsNullOrWhiteSpace(contents))
            {
                // The same cleared text serves both as the recorded source and as the content
                // handed to the Attachment constructor.
                authorization.Resubmission.Attachment = new Galvelin.Common.Primitives.Sourceable<string, Attachment>(contents, new Attachment(contents));
            }
        }

        #endregion
    }
}
