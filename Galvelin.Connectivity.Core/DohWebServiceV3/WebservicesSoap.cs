// The DoH post office (Shafafiya) V3 web service contract: SOAP 1.1 document/literal messages of an ASMX
// service, written from the calls of WebservicesSoapClient (BasicHttpBinding).
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Galvelin.Connectivity.Core.DohWebServiceV3
{
    /// <summary>
    /// Each operation below spells out its SOAP Action, so the contract Namespace mostly sets the
    /// default XML namespace. ConfigurationName is the key that a client endpoint in configuration
    /// uses to select this contract.
    /// </summary>
    [ServiceContract(Namespace = "https://www.shafafiya.org/v2/", ConfigurationName = "DohWebServiceV3.WebservicesSoap")]
    internal interface WebservicesSoap
    {
        /// <summary>
        /// ReplyAction "*" accepts a reply carrying any action header. The request Action must
        /// equal the SOAPAction the service dispatches on, and a mismatch only shows up at run
        /// time.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/UploadTransaction", ReplyAction = "*")]
        UploadTransactionResponse UploadTransaction(UploadTransactionRequest request);

        /// <summary>
        /// WCF merges a synchronous method and its Task-returning Async twin into one operation, so
        /// the two Action values must stay identical. Callers may use either form on the same
        /// channel.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/UploadTransaction", ReplyAction = "*")]
        Task<UploadTransactionResponse> UploadTransactionAsync(UploadTransactionRequest request);

        /// <summary>
        /// Adding an operation takes both members of such a pair with one shared Action, plus a
        /// request and response message type whose body element names match the service's element
        /// names.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/GetNewTransactions", ReplyAction = "*")]
        GetNewTransactionsResponse GetNewTransactions(GetNewTransactionsRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/GetNewTransactions", ReplyAction = "*")]
        Task<GetNewTransactionsResponse> GetNewTransactionsAsync(GetNewTransactionsRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/DownloadTransactionFile", ReplyAction = "*")]
        DownloadTransactionFileResponse DownloadTransactionFile(DownloadTransactionFileRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/DownloadTransactionFile", ReplyAction = "*")]
        Task<DownloadTransactionFileResponse> DownloadTransactionFileAsync(DownloadTransactionFileRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/SearchTransactions", ReplyAction = "*")]
        SearchTransactionsResponse SearchTransactions(SearchTransactionsRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/SearchTransactions", ReplyAction = "*")]
        Task<SearchTransactionsResponse> SearchTransactionsAsync(SearchTransactionsRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/SetTransactionDownloaded", ReplyAction = "*")]
        SetTransactionDownloadedResponse SetTransactionDownloaded(SetTransactionDownloadedRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/SetTransactionDownloaded", ReplyAction = "*")]
        Task<SetTransactionDownloadedResponse> SetTransactionDownloadedAsync(SetTransactionDownloadedRequest request);

        /// <summary>
        /// The GetPrescriptions request carries payerID and memberID after the usual login and pwd.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/GetPrescriptions", ReplyAction = "*")]
        GetPrescriptionsResponse GetPrescriptions(GetPrescriptionsRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/GetPrescriptions", ReplyAction = "*")]
        Task<GetPrescriptionsResponse> GetPrescriptionsAsync(GetPrescriptionsRequest request);

        /// <summary>
        /// AddDRGToEClaim uploads a whole e-claim file as bytes together with a decimal base rate,
        /// as defined in AddDRGToEClaimRequestBody.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/AddDRGToEClaim", ReplyAction = "*")]
        AddDRGToEClaimResponse AddDRGToEClaim(AddDRGToEClaimRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/AddDRGToEClaim", ReplyAction = "*")]
        Task<AddDRGToEClaimResponse> AddDRGToEClaimAsync(AddDRGToEClaimRequest request);

        /// <summary>
        /// This check operation and GetNewPriorAuthorizationTransactions send request bodies of the
        /// same shape (login, pwd, SenderID). Only their response types differ.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/CheckForNewPriorAuthorizationTransactions", ReplyAction = "*")]
        CheckForNewPriorAuthorizationTransactionsResponse CheckForNewPriorAuthorizationTransactions(CheckForNewPriorAuthorizationTransactionsRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/CheckForNewPriorAuthorizationTransactions", ReplyAction = "*")]
        Task<CheckForNewPriorAuthorizationTransactionsResponse> CheckForNewPriorAuthorizationTransactionsAsync(CheckForNewPriorAuthorizationTransactionsRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/GetNewPriorAuthorizationTransactions", ReplyAction = "*")]
        GetNewPriorAuthorizationTransactionsResponse GetNewPriorAuthorizationTransactions(GetNewPriorAuthorizationTransactionsRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/GetNewPriorAuthorizationTransactions", ReplyAction = "*")]
        Task<GetNewPriorAuthorizationTransactionsResponse> GetNewPriorAuthorizationTransactionsAsync(GetNewPriorAuthorizationTransactionsRequest request);

        /// <summary>
        /// GetDRGDetails passes the claim as an XML string instead of file bytes.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/GetDRGDetails", ReplyAction = "*")]
        GetDRGDetailsResponse GetDRGDetails(GetDRGDetailsRequest request);

        [OperationContract(Action = "https://www.shafafiya.org/v2/GetDRGDetails", ReplyAction = "*")]
        Task<GetDRGDetailsResponse> GetDRGDetailsAsync(GetDRGDetailsRequest request);
    }

    /// <summary>
    /// With IsWrapped false, WCF adds no wrapper element of its own. The single Body member becomes
    /// the element directly inside soap:Body, named by its MessageBodyMember attribute.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    internal class UploadTransactionRequest
    {
        [MessageBodyMember(Name = "UploadTransaction", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public UploadTransactionRequestBody Body;
    }

    /// <summary>
    /// The reply element read is the operation name plus "Response", in the same namespace as the
    /// request.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    internal class UploadTransactionResponse
    {
        [MessageBodyMember(Name = "UploadTransactionResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public UploadTransactionResponseBody Body;
    }

    /// <summary>
    /// The data contract namespace equals the wrapper's, so login, pwd and the other child elements
    /// are written in that same namespace.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class UploadTransactionRequestBody
    {
        /// <summary>
        /// Order fixes the wire sequence as login, pwd, fileContent, fileName. Without it
        /// DataContractSerializer writes members alphabetically: fileContent, fileName, login, pwd.
        /// EmitDefaultValue false leaves a null value out entirely instead of sending a nil
        /// element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// The bytes are written as base64 text, so a 3,000-byte file travels as 4,000 characters,
        /// and the whole file is held in memory.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public byte[] fileContent;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string fileName;
    }

    /// <summary>
    /// Same unwrapped pattern: the body element is &lt;GetNewTransactions&gt;.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    internal class GetNewTransactionsRequest
    {
        [MessageBodyMember(Name = "GetNewTransactions", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetNewTransactionsRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class GetNewTransactionsResponse
    {
        [MessageBodyMember(Name = "GetNewTransactionsResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetNewTransactionsResponseBody Body;
    }

    /// <summary>
    /// Field names double as XML element names, case included.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class GetNewTransactionsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// The element is written as SenderID with a capital S and ID. Renaming the field would
        /// rename the element unless a Name is set on DataMember.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string SenderID;
    }

    /// <summary>
    /// The request wrapper for fetching one file by its identifier.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    internal class DownloadTransactionFileRequest
    {
        [MessageBodyMember(Name = "DownloadTransactionFile", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public DownloadTransactionFileRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class DownloadTransactionFileResponse
    {
        /// <summary>
        /// The reply arrives as &lt;DownloadTransactionFileResponse&gt; and is deserialized into
        /// DownloadTransactionFileResponseBody.
        /// </summary>
        [MessageBodyMember(Name = "DownloadTransactionFileResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public DownloadTransactionFileResponseBody Body;
    }

    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class DownloadTransactionFileRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// fileId is sent as text, even when its value looks numeric.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string fileId;
    }

    /// <summary>
    /// On reading, elements are matched in the same Order as on writing.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class DownloadTransactionFileResponseBody
    {
        /// <summary>
        /// An int cannot be null, and DataMember IsRequired defaults to false. If the reply omits
        /// this element, the field keeps 0, which cannot be told apart from a reply that sent 0.
        /// </summary>
        [DataMember(Order=0)]
        public int DownloadTransactionFileResult;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string fileName;

        /// <summary>
        /// This holds the bytes decoded from base64, or null when the service leaves the element
        /// out.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public byte[] file;

        /// <summary>
        /// Stays null when the reply has no errorMessage element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public string errorMessage;
    }

    [MessageContract(IsWrapped = false)]
    internal class SearchTransactionsRequest
    {
        /// <summary>
        /// The body element is &lt;SearchTransactions&gt;, and its twelve children follow in Order
        /// 0 to 11.
        /// </summary>
        [MessageBodyMember(Name = "SearchTransactions", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public SearchTransactionsRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class SearchTransactionsResponse
    {
        [MessageBodyMember(Name = "SearchTransactionsResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public SearchTransactionsResponseBody Body;
    }

    /// <summary>
    /// Reference-type members are dropped when null, while the int members are always written.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class SearchTransactionsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// Int fields carry no EmitDefaultValue false and cannot be null, so they always go out.
        /// For example, direction 0 is sent as &lt;direction&gt;0&lt;/direction&gt; rather than
        /// omitted.
        /// </summary>
        [DataMember(Order=2)]
        public int direction;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string callerLicense;

        /// <summary>
        /// Like callerLicense, ePartner is omitted from the message when null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public string ePartner;

        [DataMember(Order=5)]
        public int transactionID;

        /// <summary>
        /// transactionStatus is always sent, whatever value the caller leaves in it.
        /// </summary>
        [DataMember(Order=6)]
        public int transactionStatus;

        [DataMember(EmitDefaultValue=false, Order=7)]
        public string transactionFileName;

        /// <summary>
        /// Dates travel as plain strings. The serializer writes them unchanged, so their format is
        /// whatever the caller builds.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=8)]
        public string transactionFromDate;

        [DataMember(EmitDefaultValue=false, Order=9)]
        public string transactionToDate;

        /// <summary>
        /// minRecordCount and maxRecordCount are both always sent, so an unset pair goes out as 0
        /// and 0.
        /// </summary>
        [DataMember(Order=10)]
        public int minRecordCount;

        [DataMember(Order=11)]
        public int maxRecordCount;
    }

    /// <summary>
    /// Mirrors the other result bodies: an int result code first, then optional strings.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class SearchTransactionsResponseBody
    {
        [DataMember(Order=0)]
        public int SearchTransactionsResult;

        /// <summary>
        /// The found transactions stay one string; no parsing happens in these types.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string foundTransactions;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string errorMessage;
    }

    [MessageContract(IsWrapped = false)]
    internal class SetTransactionDownloadedRequest
    {
        /// <summary>
        /// The body element is &lt;SetTransactionDownloaded&gt;.
        /// </summary>
        [MessageBodyMember(Name = "SetTransactionDownloaded", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public SetTransactionDownloadedRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class SetTransactionDownloadedResponse
    {
        [MessageBodyMember(Name = "SetTransactionDownloadedResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public SetTransactionDownloadedResponseBody Body;
    }

    /// <summary>
    /// Same three members, in the same order, as DownloadTransactionFileRequestBody.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class SetTransactionDownloadedRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// The fileId is written as text, in third position after login and pwd.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string fileId;
    }

    [MessageContract(IsWrapped = false)]
    internal class GetPrescriptionsRequest
    {
        /// <summary>
        /// The body element is &lt;GetPrescriptions&gt;, whose children are login, pwd, payerID and
        /// memberID.
        /// </summary>
        [MessageBodyMember(Name = "GetPrescriptions", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetPrescriptionsRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class GetPrescriptionsResponse
    {
        [MessageBodyMember(Name = "GetPrescriptionsResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetPrescriptionsResponseBody Body;
    }

    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class GetPrescriptionsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// payerID and memberID are each left out when null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string payerID;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string memberID;
    }

    [MessageContract(IsWrapped = false)]
    internal class AddDRGToEClaimRequest
    {
        /// <summary>
        /// The body element is &lt;AddDRGToEClaim&gt;.
        /// </summary>
        [MessageBodyMember(Name = "AddDRGToEClaim", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public AddDRGToEClaimRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class AddDRGToEClaimResponse
    {
        [MessageBodyMember(Name = "AddDRGToEClaimResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public AddDRGToEClaimResponseBody Body;
    }

    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class AddDRGToEClaimRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// The e-claim file travels base64-encoded, roughly a third larger than its raw size.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public byte[] originalFileContent;

        /// <summary>
        /// The file name follows the content, in Order 3.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public string originalFileName;

        /// <summary>
        /// A decimal cannot be null, so it is always written, including 0. DataContractSerializer
        /// writes it in invariant form, for example 125.5, regardless of thread culture.
        /// </summary>
        [DataMember(Order=4)]
        public decimal baseRate;
    }

    [MessageContract(IsWrapped = false)]
    internal class CheckForNewPriorAuthorizationTransactionsRequest
    {
        /// <summary>
        /// The body element is &lt;CheckForNewPriorAuthorizationTransactions&gt;.
        /// </summary>
        [MessageBodyMember(Name = "CheckForNewPriorAuthorizationTransactions", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public CheckForNewPriorAuthorizationTransactionsRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class CheckForNewPriorAuthorizationTransactionsResponse
    {
        [MessageBodyMember(Name = "CheckForNewPriorAuthorizationTransactionsResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public CheckForNewPriorAuthorizationTransactionsResponseBody Body;
    }

    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class CheckForNewPriorAuthorizationTransactionsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// SenderID keeps the same capitalisation as in GetNewTransactionsRequestBody.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string SenderID;
    }

    [MessageContract(IsWrapped = false)]
    internal class GetNewPriorAuthorizationTransactionsRequest
    {
        /// <summary>
        /// The body element is &lt;GetNewPriorAuthorizationTransactions&gt;.
        /// </summary>
        [MessageBodyMember(Name = "GetNewPriorAuthorizationTransactions", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetNewPriorAuthorizationTransactionsRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class GetNewPriorAuthorizationTransactionsResponse
    {
        [MessageBodyMember(Name = "GetNewPriorAuthorizationTransactionsResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetNewPriorAuthorizationTransactionsResponseBody Body;
    }

    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class GetNewPriorAuthorizationTransactionsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string SenderID;
    }

    /// <summary>
    /// This reply body has the same shape as SearchTransactionsResponseBody: a result code, a
    /// found-transactions string and an error message.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class GetNewPriorAuthorizationTransactionsResponseBody
    {
        /// <summary>
        /// Reads as 0 when the element is absent.
        /// </summary>
        [DataMember(Order=0)]
        public int GetNewPriorAuthorizationTransactionsResult;

        /// <summary>
        /// Null when the reply carries no foundTransactions element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string foundTransactions;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string errorMessage;
    }

    [MessageContract(IsWrapped = false)]
    internal class GetDRGDetailsRequest
    {
        /// <summary>
        /// The body element is &lt;GetDRGDetails&gt;.
        /// </summary>
        [MessageBodyMember(Name = "GetDRGDetails", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetDRGDetailsRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class GetDRGDetailsResponse
    {
        [MessageBodyMember(Name = "GetDRGDetailsResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetDRGDetailsResponseBody Body;
    }

    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class GetDRGDetailsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// Being a string member, the claim XML is written as escaped text inside xmlClaimInput
        /// (for example &lt; becomes &amp;lt;), not as nested elements.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string xmlClaimInput;
    }
}
