/*
 * Turns a prior authorization answer XML document into a DohPostOfficeTransaction of the
 * PriorAuthorization type. It reuses the remittance repository it derives from: ParseHeader fills
 * the header, and ParseActivities reads the Activity elements with both the claimed fields and the
 * payer's amounts. The remittance parse makes one root object per Claim, but this one makes at
 * most one, from the first Authorization element under the document root.
 */
using Galvelin.Common.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using System.Linq;
using System.Xml.Linq;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    /// <summary>
    /// XML repository for loading the payer's prior authorization answers from new-style Doh XML
    /// files; the activities are read as in a remittance.
    /// </summary>
    /// <seealso cref="Galvelin.Connect.Services.Repositories.Xml.RemittanceAdviceXmlRepository" />
    internal class PriorAuthorizationXmlRepository : RemittanceAdviceXmlRepository
    {
        #region Overrides

        /// <summary>
        /// Only the first Authorization element is read; a file without one gives a transaction
        /// holding the header only.
        /// </summary>
        public override PostOfficeTransaction ParseXml(XDocument xmlDocument)
        {
            xmlDocument.ThrowIfNull("xmlDocument");

            var priorAuthorizationTransaction = new DohPostOfficeTransaction(TransactionTypeEnum.PriorAuthorization);

            this.ParseHeader(xmlDocument, priorAuthorizationTransaction);

            // Element returns only the first matching child, so any further Authorization elements
            // are ignored; null means the document has none.
            var xElement = xmlDocument.Root.Element(AuthorizationXmlNodes.NODE_AUTHORIZATION);
            if (xElement == null)
            {
                return priorAuthorizationTransaction;
            }

            var authorization = new DohRootObject();
            // AddRootObject runs before the fields are filled, so the fields below are set on an
            // object already held by the transaction.
            priorAuthorizationTransaction.AddRootObject(authorization);

            // Each field takes the text of the first child with that name; when the child is
            // absent, FirstOrDefault yields null and that null goes to the Sourceable conversion.
            authorization.Id = xElement.Elements(AuthorizationXmlNodes.NODE_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();
            authorization.IdPayer = xElement.Elements(AuthorizationXmlNodes.NODE_ID_PAYER).Select(x => x.Value).FirstOrDefault().ToSourceableString();
            authorization.DenialCode = xElement.Elements(AuthorizationXmlNodes.NODE_DENIAL_CODE).Select(x => x.Value).FirstOrDefault().ToSourceableString();
            // Start and End are parsed with the inherited day-month-year-hour-minute format
            // constant.
            authorization.Start = xElement.Elements(AuthorizationXmlNodes.NODE_START).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime(DATE_TIME_FORMAT_DD_MM_YYYY_H_MM);
            authorization.End = xElement.Elements(AuthorizationXmlNodes.NODE_END).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime(DATE_TIME_FORMAT_DD_MM_YYYY_H_MM);
            authorization.Comments = xElement.Elements(AuthorizationXmlNodes.NODE_COMMENTS).Select(x => x.Value).FirstOrDefault().ToSourceableString();

            // Only Activity elements directly under the Authorization element are read, and each
            // one is added to this authorization.
            this.ParseActivities(authorization, xElement.Elements(ActivityXmlNodes.NODE_ACTIVITY));

            return priorAuthorizationTransaction;
        }

        #endregion
    }
}
