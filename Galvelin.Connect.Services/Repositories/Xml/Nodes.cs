namespace Galvelin.Connect.Services.Repositories.Xml
{
    #region Xml Nodes

    /// <summary>
    /// New-style V2 XML nodes for a Doh Activity
    /// </summary>
    public class ActivityXmlNodes
    {
        /// <summary>The activity node</summary>
        public const string NODE_ACTIVITY = "Activity";

        /// <summary>The ID node</summary>
        public const string NODE_ID = "ID";

        /// <summary>The start node</summary>
        public const string NODE_START = "Start";

        /// <summary>The type node</summary>
        public const string NODE_TYPE = "Type";

        /// <summary>The code node</summary>
        public const string NODE_CODE = "Code";

        /// <summary>The quantity node</summary>
        public const string NODE_QUANTITY = "Quantity";
        
        /// <summary>The net node</summary>
        public const string NODE_NET = "Net";

        /// <summary>The ordering clinician node</summary>
        public const string NODE_ORDERING_CLINICIAN = "OrderingClinician";

        /// <summary>The clinician node</summary>
        public const string NODE_CLINICIAN = "Clinician";
        
        #region ClaimSubmissionTransactionTests

        /// <summary>The prior authorization ID node</summary>
        public const string NODE_PRIOR_AUTHORIZATION_ID = "PriorAuthorizationID";

        /// <summary>The list node</summary>
        public const string NODE_LIST = "List";

        /// <summary>The gross node</summary>
        public const string NODE_GROSS = "Gross";

        /// <summary>The patient share node</summary>
        public const string NODE_PATIENT_SHARE = "PatientShare";
        
        /// <summary>The payment amount node</summary>
        public const string NODE_PAYMENT_AMOUNT = "PaymentAmount";

        /// <summary>The denial code node</summary>
        public const string NODE_DENIAL_CODE = "DenialCode";

        #endregion
    }

    /// <summary>
    /// New-style V2 XML nodes for a Doh Contract
    /// </summary>
    public class ContractXmlNodes
    {
        /// <summary>The contract node</summary>
        public const string NODE_CONTRACT = "Contract";

        /// <summary>The payer ID node</summary>
        public const string NODE_PAYER_ID = "PayerID";
      
        /// <summary>The TPA ID node</summary>
        public const string NODE_TPA_ID = "TPAID";

        /// <summary>The package name node</summary>
        public const string NODE_PACKAGE_NAME = "PackageName";
      
        /// <summary>The start date node</summary>
        public const string NODE_START_DATE = "StartDate";

        /// <summary>The renewal date node</summary>
        public const string NODE_RENEWAL_DATE = "RenewalDate";

        /// <summary>The expiry date node</summary>
        public const string NODE_EXPIRY_DATE = "ExpiryDate";

        /// <summary>The gross premium node</summary>
        public const string NODE_GROSS_PREMIUM = "GrossPremium";
      
        /// <summary>The policy holder node</summary>
        public const string NODE_POLICY_HOLDER = "PolicyHolder";
      
        /// <summary>The company ID node</summary>
        public const string NODE_COMPANY_ID = "CompanyID";

        /// <summary>The collected premium node</summary>
        public const string NODE_COLLECTED_PREMIUM = "CollectedPremium";

        /// <summary>The VAT node</summary>
        public const string NODE_VAT = "VAT";
     
        /// <summary>The VAT percent node</summary>
        public const string NODE_VAT_PERCENT = "VATPercent";
    }

    /// <summary>
    /// New-style V2 XML nodes for a Doh Authorisation
    /// </summary>
    public class AuthorizationXmlNodes
    {
        /// <summary>The authorization node</summary>
        public const string NODE_AUTHORIZATION = "Authorization";

        /// <summary>The type node</summary>
        public const string NODE_TYPE = "Type";

        /// <summary>The result node</summary>
        public const string NODE_RESULT = "Result";
    
        /// <summary>The ID node</summary>
        public const string NODE_ID = "ID";

        /// <summary>The ID payer node</summary>
        public const string NODE_ID_PAYER = "IDPayer";

        /// <summary>The member ID node</summary>
        public const string NODE_MEMBER_ID = "MemberID";

        /// <summary>The payer ID node</summary>
        public const string NODE_PAYER_ID = "PayerID";

        /// <summary>The member's emirates ID node</summary>
        public const string NODE_EMIRATES_ID_NUMBER = "EmiratesIDNumber";

        /// <summary>The date ordered node</summary>
        public const string NODE_DATE_ORDERED = "DateOrdered";

        /// <summary>The denial code node</summary>
        public const string NODE_DENIAL_CODE = "DenialCode";

        /// <summary>The start node</summary>
        public const string NODE_START = "Start";

        /// <summary>The end node</summary>
        public const string NODE_END = "End";

        /// <summary>The limit node</summary>
        public const string NODE_LIMIT = "Limit";

        /// <summary>The comments node</summary>
        public const string NODE_COMMENTS = "Comments";
    }

    /// <summary>
    /// New-style V2 XML nodes for a Doh Resubmission
    /// </summary>
    public class ResubmissionXmlNodes
    {
        /// <summary>The resubmission node</summary>
        public const string NODE_RESUBMISSION = "Resubmission";

        /// <summary>The type node</summary>
        public const string NODE_TYPE = "Type";

        /// <summary>The comment node</summary>
        public const string NODE_COMMENT = "Comment";

        /// <summary>The attachment node</summary>
        public const string NODE_ATTACHMENT = "Attachment";
    }

    /// <summary>
    /// New-style V2 XML nodes for a Doh Observation
    /// </summary>
    public class ObservationXmlNodes
    {
        /// <summary>The observation node</summary>
        public const string NODE_OBSERVATION = "Observation";

        /// <summary>The type node</summary>
        public const string NODE_TYPE = "Type";

        /// <summary>The code node</summary>
        public const string NODE_CODE = "Code";

        /// <summary>The value node</summary>
        public const string NODE_VALUE = "Value";

        /// <summary>The value type node</summary>
        public const string NODE_VALUE_TYPE = "ValueType";
    }

    /// <summary>
    /// New-style V2 XML nodes for a Doh Encounter
    /// </summary>
    public class EncounterXmlNodes
    {
        /// <summary>The encounter node</summary>
        public const string NODE_ENCOUNTER = "Encounter";

        /// <summary>The facility ID node</summary>
        public const string NODE_FACILITY_ID = "FacilityID";
 
        /// <summary>The type node</summary>
        public const string NODE_TYPE = "Type";

        /// <summary>The patient ID node</summary>
        public const string NODE_PATIENT_ID = "PatientID";

        /// <summary>The start node</summary>
        public const string NODE_START = "Start";

        /// <summary>The end node</summary>
        public const string NODE_END = "End";

        /// <summary>The start type node</summary>
        public const string NODE_START_TYPE = "StartType";

        /// <summary>The end type node</summary>
        public const string NODE_END_TYPE = "EndType";

        /// <summary>The transfer source node</summary>
        public const string NODE_TRANSFER_SOURCE = "TransferSource";

        /// <summary>The transfer destination node</summary>
        public const string NODE_TRANSFER_DESTINATION = "TransferDestination";
    }
    
    /// <summary>
    /// New-style V2 XML nodes for a Doh Diagnosis
    /// </summary>
    public class DiagnosisXmlNodes
    {
        /// <summary>The diagnosis node</summary>
        public const string NODE_DIAGNOSIS = "Diagnosis";

        /// <summary>The type node</summary>
        public const string NODE_TYPE = "Type";

        /// <summary>The code node</summary>
        public const string NODE_CODE = "Code";
    }
    
    /// <summary>
    /// New-style V2 XML nodes for a Doh Header
    /// </summary>
    public class HeaderXmlNodes
    {
        /// <summary>The header node</summary>
        public const string NODE_HEADER = "Header";

        /// <summary>The sender ID node</summary>
        public const string NODE_SENDER_ID = "SenderID";
    
        /// <summary>The receiver ID node</summary>
        public const string NODE_RECEIVER_ID = "ReceiverID";

        /// <summary>The transaction date node</summary>
        public const string NODE_TRANSACTION_DATE = "TransactionDate";

        /// <summary>The record count node</summary>
        public const string NODE_RECORD_COUNT = "RecordCount";

        /// <summary>The disposition flag node</summary>
        public const string NODE_DISPOSITION_FLAG = "DispositionFlag";

        /// <summary>The payer ID node</summary>
        public const string NODE_PAYER_ID = "PayerID";

        /// <summary>The TPA ID node</summary>
        public const string NODE_TPA_ID = "TPAID";

        /// <summary>The intermediary ID node</summary>
        public const string NODE_INTERMEDIARY_ID = "IntermediaryID";
    }

    #endregion
}
