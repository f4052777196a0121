/*
 * Reads a remittance advice XML document into a RemittanceAdviceTransaction. The header comes
 * first, then one DohRootObject per Claim element directly under the root, each with its
 * encounters and activities. ParseActivities is shared with the prior authorization repository
 * that derives from this class. It creates each DohActivity and lets the inherited ParseActivity
 * fill the fields the provider claimed, then reads the amounts and denial code the payer returns.
 * Every value is the text of the first child element with the given name, so repeated children
 * after the first are ignored.
 */
using Galvelin.Common.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    /// <summary>
    /// XML repository for loading remittance advice transactions from new-style Doh XML files.
    /// </summary>
    /// <seealso cref="Galvelin.Connect.Services.Repositories.Xml.XmlRepositoryBase" />
    internal class RemittanceAdviceXmlRepository : XmlRepositoryBase
    {
        #region Overrides

        /// <summary>
        /// Parse a Doh XML document and extract the contents as a transaction: one root object per
        /// Claim element, with its encounters and paid activities.
        /// </summary>
        public override PostOfficeTransaction ParseXml(XDocument xmlDocument)
        {
            xmlDocument.ThrowIfNull("xmlDocument");

            var remittanceAdviceTransaction = new RemittanceAdviceTransaction();

            this.ParseHeader(xmlDocument, remittanceAdviceTransaction);

            // Elements yields only direct children named Claim, in document order; a document with
            // none returns a transaction holding the header only.
            foreach (var xElement in xmlDocument.Root.Elements(ClaimXmlNodes.NODE_CLAIM))
            {
                var claim = new DohRootObject();
                remittanceAdviceTransaction.AddRootObject(claim);

                // A missing child gives null from FirstOrDefault, and that null is what the
                // Sourceable conversion receives.
                claim.Id = xElement.Elements(ClaimXmlNodes.NODE_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                claim.IdPayer = xElement.Elements(ClaimXmlNodes.NODE_ID_PAYER).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                claim.ProviderId = xElement.Elements(ClaimXmlNodes.NODE_PROVIDER_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                claim.DenialCode = xElement.Elements(ClaimXmlNodes.NODE_DENIAL_CODE).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                claim.PaymentReference = xElement.Elements(ClaimXmlNodes.NODE_PAYMENT_REFERENCE).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                // DateSettlement is the only claim field parsed as a date, using the
                // day-month-year-hour-minute format constant.
                claim.DateSettlement = xElement.Elements(ClaimXmlNodes.NODE_DATE_SETTLEMENT).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime(DATE_TIME_FORMAT_DD_MM_YYYY_H_MM);
                claim.Comments = xElement.Elements(ClaimXmlNodes.NODE_COMMENTS).Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // Remittance encounters carry only the facility.
                foreach (var encounterElement in xElement.Elements(EncounterXmlNodes.NODE_ENCOUNTER))
                {
                    var encounter = new DohEncounter();
                    // AddEncounter sets the encounter's Parent to this claim before the facility
                    // is read.
                    claim.AddEncounter(encounter);
                    encounter.FacilityId = encounterElement.Elements(EncounterXmlNodes.NODE_FACILITY_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                }

                // Activities are read after the encounters, and only those directly under the
                // Claim element are taken.
                this.ParseActivities(claim, xElement.Elements(ActivityXmlNodes.NODE_ACTIVITY));
            }

            return remittanceAdviceTransaction;
        }

        #endregion

        #region Sections

        /// <summary>
        /// Reads the claimed fields through the base parser, then the amounts the payer returns.
        /// </summary>
        protected void ParseActivities(DohRootObject rootObject, IEnumerable<XElement> activityElements)
        {
            foreach (var xElement in activityElements)
            {
                var activity = new DohActivity();
                rootObject.AddActivity(activity);
                // The activity is added first, which sets its Parent, then the inherited
                // ParseActivity reads the claimed fields into it.
                this.ParseActivity(xElement, activity);

                // These are set after ParseActivity, so if it also filled any of these properties,
                // the values read here replace them.
                activity.List = xElement.Elements(ActivityXmlNodes.NODE_LIST).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
                activity.Gross = xElement.Elements(ActivityXmlNodes.NODE_GROSS).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
                activity.PatientShare = xElement.Elements(ActivityXmlNodes.NODE_PATIENT_SHARE).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
                activity.PaymentAmount = xElement.Elements(ActivityXmlNodes.NODE_PAYMENT_AMOUNT).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
                // This DenialCode belongs to the activity and is separate from the claim-level
                // DenialCode read above, so each activity can carry its own.
                activity.DenialCode = xElement.Elements(ActivityXmlNodes.NODE_DENIAL_CODE).Select(x => x.Value).FirstOrDefault().ToSourceableString();
            }
        }

        #endregion
    }
}
