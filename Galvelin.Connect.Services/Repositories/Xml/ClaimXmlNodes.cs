/*
 * Names the XML elements of a claim record as string constants, covering its identifiers, amounts,
 * denial code, payment reference, settlement date and comments, so that other code can share one
 * spelling for each element name.
 */
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    public class ClaimXmlNodes
    {
        #region "Claim Nodes"
        public const string NODE_CLAIM = "Claim";
        public const string NODE_ID = "ID";
        /// <summary>
        /// IDPayer and PayerID are separate elements, and XmlRepositoryBase reads them into
        /// separate fields.
        /// </summary>
        public const string NODE_ID_PAYER = "IDPayer";
        public const string NODE_MEMBER_ID = "MemberID";
        public const string NODE_PAYER_ID = "PayerID";
        public const string NODE_PROVIDER_ID = "ProviderID";
        public const string NODE_EMIRATES_ID_NUMBER = "EmiratesIDNumber";
        public const string NODE_GROSS = "Gross";
        public const string NODE_PATIENT_SHARE = "PatientShare";
        public const string NODE_NET = "Net";
        public const string NODE_DENIAL_CODE = "DenialCode";
        public const string NODE_PAYMENT_REFERENCE = "PaymentReference";
        public const string NODE_DATE_SETTLEMENT = "DateSettlement";
        public const string NODE_COMMENTS = "Comments";
        #endregion
    }
}
