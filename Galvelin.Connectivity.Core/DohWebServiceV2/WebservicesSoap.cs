// The DoH post office (Shafafiya) V2 web service contract: SOAP 1.1 document/literal messages of an ASMX
// service, written from the calls of WebservicesSoapClient (BasicHttpBinding).
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Galvelin.Connectivity.Core.DohWebServiceV2
{
    /// <summary>
    /// Operations and body elements are qualified by this namespace; the message classes below
    /// share names with those in the DHPO service reference but live in their own C# namespace, so
    /// the two contracts do not clash.
    /// </summary>
    [ServiceContract(Namespace = "https://www.shafafiya.org/v2/", ConfigurationName = "DohWebServiceV2.WebservicesSoap")]
    internal interface WebservicesSoap
    {
        /// <summary>
        /// The action is the namespace, which already ends in a slash, followed directly by the
        /// operation name, the form an ASMX service expects in the SOAPAction header; the "*" reply
        /// action names no particular action for the reply.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/UploadTransaction", ReplyAction = "*")]
        UploadTransactionResponse UploadTransaction(UploadTransactionRequest request);

        /// <summary>
        /// With AsyncPattern true WCF pairs this Begin method with the End method of the same
        /// operation name; since it carries the same Action as the synchronous method, both are one
        /// operation on the wire and a caller may use either form.
        /// </summary>
        [OperationContract(AsyncPattern = true, Action = "https://www.shafafiya.org/v2/UploadTransaction", ReplyAction = "*")]
        IAsyncResult BeginUploadTransaction(UploadTransactionRequest request, AsyncCallback callback, object asyncState);

        /// <summary>
        /// End methods carry no OperationContract attribute, as the pattern requires; a caller
        /// passes the IAsyncResult returned by Begin, and End blocks until the reply is read and
        /// throws any failure of the call.
        /// </summary>
        UploadTransactionResponse EndUploadTransaction(IAsyncResult result);

        /// <summary>
        /// Asks for new transactions with only login and pwd in the request.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/GetNewTransactions", ReplyAction = "*")]
        GetNewTransactionsResponse GetNewTransactions(GetNewTransactionsRequest request);

        [OperationContract(AsyncPattern = true, Action = "https://www.shafafiya.org/v2/GetNewTransactions", ReplyAction = "*")]
        IAsyncResult BeginGetNewTransactions(GetNewTransactionsRequest request, AsyncCallback callback, object asyncState);

        GetNewTransactionsResponse EndGetNewTransactions(IAsyncResult result);

        /// <summary>
        /// Every operation below follows the same triple: a synchronous method, a Begin method with
        /// the same Action, and its End method.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/DownloadTransactionFile", ReplyAction = "*")]
        DownloadTransactionFileResponse DownloadTransactionFile(DownloadTransactionFileRequest request);

        [OperationContract(AsyncPattern = true, Action = "https://www.shafafiya.org/v2/DownloadTransactionFile", ReplyAction = "*")]
        IAsyncResult BeginDownloadTransactionFile(DownloadTransactionFileRequest request, AsyncCallback callback, object asyncState);

        DownloadTransactionFileResponse EndDownloadTransactionFile(IAsyncResult result);

        /// <summary>
        /// Search sends twelve body elements; SearchTransactionsRequestBody fixes their order.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/SearchTransactions", ReplyAction = "*")]
        SearchTransactionsResponse SearchTransactions(SearchTransactionsRequest request);

        [OperationContract(AsyncPattern = true, Action = "https://www.shafafiya.org/v2/SearchTransactions", ReplyAction = "*")]
        IAsyncResult BeginSearchTransactions(SearchTransactionsRequest request, AsyncCallback callback, object asyncState);

        SearchTransactionsResponse EndSearchTransactions(IAsyncResult result);

        /// <summary>
        /// Returns only a result and an error message; the request takes the same fileId element as
        /// the download.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/SetTransactionDownloaded", ReplyAction = "*")]
        SetTransactionDownloadedResponse SetTransactionDownloaded(SetTransactionDownloadedRequest request);

        [OperationContract(AsyncPattern = true, Action = "https://www.shafafiya.org/v2/SetTransactionDownloaded", ReplyAction = "*")]
        IAsyncResult BeginSetTransactionDownloaded(SetTransactionDownloadedRequest request, AsyncCallback callback, object asyncState);

        SetTransactionDownloadedResponse EndSetTransactionDownloaded(IAsyncResult result);

        /// <summary>
        /// The request adds payerID and memberID to the credentials.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/GetPrescriptions", ReplyAction = "*")]
        GetPrescriptionsResponse GetPrescriptions(GetPrescriptionsRequest request);

        [OperationContract(AsyncPattern = true, Action = "https://www.shafafiya.org/v2/GetPrescriptions", ReplyAction = "*")]
        IAsyncResult BeginGetPrescriptions(GetPrescriptionsRequest request, AsyncCallback callback, object asyncState);

        GetPrescriptionsResponse EndGetPrescriptions(IAsyncResult result);

        /// <summary>
        /// The request sends a file's content and name together with a decimal base rate.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/AddDRGToEClaim", ReplyAction = "*")]
        AddDRGToEClaimResponse AddDRGToEClaim(AddDRGToEClaimRequest request);

        [OperationContract(AsyncPattern = true, Action = "https://www.shafafiya.org/v2/AddDRGToEClaim", ReplyAction = "*")]
        IAsyncResult BeginAddDRGToEClaim(AddDRGToEClaimRequest request, AsyncCallback callback, object asyncState);

        AddDRGToEClaimResponse EndAddDRGToEClaim(IAsyncResult result);

        /// <summary>
        /// Its reply holds only a result and an error message, whereas
        /// GetNewPriorAuthorizationTransactions also returns a foundTransactions string.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/CheckForNewPriorAuthorizationTransactions", ReplyAction = "*")]
        CheckForNewPriorAuthorizationTransactionsResponse CheckForNewPriorAuthorizationTransactions(CheckForNewPriorAuthorizationTransactionsRequest request);

        [OperationContract(AsyncPattern = true, Action = "https://www.shafafiya.org/v2/CheckForNewPriorAuthorizationTransactions", ReplyAction = "*")]
        IAsyncResult BeginCheckForNewPriorAuthorizationTransactions(CheckForNewPriorAuthorizationTransactionsRequest request, AsyncCallback callback, object asyncState);

        CheckForNewPriorAuthorizationTransactionsResponse EndCheckForNewPriorAuthorizationTransactions(IAsyncResult result);

        [OperationContract(Action = "https://www.shafafiya.org/v2/GetNewPriorAuthorizationTransactions", ReplyAction = "*")]
        GetNewPriorAuthorizationTransactionsResponse GetNewPriorAuthorizationTransactions(GetNewPriorAuthorizationTransactionsRequest request);

        [OperationContract(AsyncPattern = true, Action = "https://www.shafafiya.org/v2/GetNewPriorAuthorizationTransactions", ReplyAction = "*")]
        IAsyncResult BeginGetNewPriorAuthorizationTransactions(GetNewPriorAuthorizationTransactionsRequest request, AsyncCallback callback, object asyncState);

        GetNewPriorAuthorizationTransactionsResponse EndGetNewPriorAuthorizationTransactions(IAsyncResult result);

        /// <summary>
        /// The claim goes in as a single string element, xmlClaimInput.
        /// </summary>
        [OperationContract(Action = "https://www.shafafiya.org/v2/GetDRGDetails", ReplyAction = "*")]
        GetDRGDetailsResponse GetDRGDetails(GetDRGDetailsRequest request);

        [OperationContract(AsyncPattern = true, Action = "https://www.shafafiya.org/v2/GetDRGDetails", ReplyAction = "*")]
        IAsyncResult BeginGetDRGDetails(GetDRGDetailsRequest request, AsyncCallback callback, object asyncState);

        GetDRGDetailsResponse EndGetDRGDetails(IAsyncResult result);
    }

    /// <summary>
    /// IsWrapped false adds no wrapper of its own, so the body member is the SOAP body's only
    /// child: an element named after the operation whose children are the fields of the body class.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    internal class UploadTransactionRequest
    {
        /// <summary>
        /// Name and Namespace must equal the operation name in the contract namespace for the
        /// service to match the request to the operation.
        /// </summary>
        [MessageBodyMember(Name = "UploadTransaction", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public UploadTransactionRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class UploadTransactionResponse
    {
        /// <summary>
        /// The reply element is the operation name with Response appended.
        /// </summary>
        [MessageBodyMember(Name = "UploadTransactionResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public UploadTransactionResponseBody Body;
    }

    /// <summary>
    /// Each field name is its XML element name, case included, so renaming a field changes the
    /// message.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class UploadTransactionRequestBody
    {
        /// <summary>
        /// Order fixes the sequence login, pwd, fileContent, fileName, and EmitDefaultValue false
        /// drops a null field from the message instead of writing an empty or nil element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// The file bytes travel as base64 text.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public byte[] fileContent;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string fileName;
    }

    [MessageContract(IsWrapped = false)]
    internal class GetNewTransactionsRequest
    {
        [MessageBodyMember(Name = "GetNewTransactions", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetNewTransactionsRequestBody Body;
    }

    /// <summary>
    /// The reply element name is the operation name plus Response, as with every operation here.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    internal class GetNewTransactionsResponse
    {
        [MessageBodyMember(Name = "GetNewTransactionsResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetNewTransactionsResponseBody Body;
    }

    /// <summary>
    /// Only the credentials go out; with both null the body element is written with no children.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class GetNewTransactionsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;
    }

    [MessageContract(IsWrapped = false)]
    internal class DownloadTransactionFileRequest
    {
        [MessageBodyMember(Name = "DownloadTransactionFile", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public DownloadTransactionFileRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class DownloadTransactionFileResponse
    {
        [MessageBodyMember(Name = "DownloadTransactionFileResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public DownloadTransactionFileResponseBody Body;
    }

    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class DownloadTransactionFileRequestBody
    {
        /// <summary>
        /// Order places login, pwd, then fileId, matching the sequence the service reads.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string fileId;
    }

    /// <summary>
    /// When deserializing, any element missing from the reply leaves its field at the default: 0
    /// for the result and null for fileName, file and errorMessage.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class DownloadTransactionFileResponseBody
    {
        /// <summary>
        /// No IsRequired is set, so a missing result element is not an error.
        /// </summary>
        [DataMember(Order=0)]
        public int DownloadTransactionFileResult;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string fileName;

        /// <summary>
        /// Decoded from base64 into bytes by the serializer.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public byte[] file;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string errorMessage;
    }

    [MessageContract(IsWrapped = false)]
    internal class SearchTransactionsRequest
    {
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
    /// Search filters in the order the service reads them; strings are left out when null, ints are
    /// always sent.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class SearchTransactionsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// Written even when 0, because the int members here keep the default EmitDefaultValue of
        /// true.
        /// </summary>
        [DataMember(Order=2)]
        public int direction;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string callerLicense;

        /// <summary>
        /// callerLicense and ePartner are optional strings and vanish from the request when null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public string ePartner;

        [DataMember(Order=5)]
        public int transactionID;

        [DataMember(Order=6)]
        public int transactionStatus;

        [DataMember(EmitDefaultValue=false, Order=7)]
        public string transactionFileName;

        /// <summary>
        /// Dates are plain strings; the text given is sent as is, with no date formatting in this
        /// contract.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=8)]
        public string transactionFromDate;

        [DataMember(EmitDefaultValue=false, Order=9)]
        public string transactionToDate;

        /// <summary>
        /// The record count bounds are always written, so leaving them unset sends 0 for both.
        /// </summary>
        [DataMember(Order=10)]
        public int minRecordCount;

        [DataMember(Order=11)]
        public int maxRecordCount;
    }

    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class SearchTransactionsResponseBody
    {
        [DataMember(Order=0)]
        public int SearchTransactionsResult;

        /// <summary>
        /// The matches arrive as a single string element, not as a list of records.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string foundTransactions;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string errorMessage;
    }

    [MessageContract(IsWrapped = false)]
    internal class SetTransactionDownloadedRequest
    {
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
    /// Same three elements in the same order as the download request.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class SetTransactionDownloadedRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string fileId;
    }

    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class SetTransactionDownloadedResponseBody
    {
        /// <summary>
        /// A reply without this element deserializes as 0.
        /// </summary>
        [DataMember(Order=0)]
        public int SetTransactionDownloadedResult;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string errorMessage;
    }

    /// <summary>
    /// Like the others, an unwrapped message whose single body member is the operation element.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    internal class GetPrescriptionsRequest
    {
        [MessageBodyMember(Name = "GetPrescriptions", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetPrescriptionsRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class GetPrescriptionsResponse
    {
        [MessageBodyMember(Name = "GetPrescriptionsResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetPrescriptionsResponseBody Body;
    }

    /// <summary>
    /// Both IDs are optional on the wire: a null payerID or memberID is omitted from the request.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class GetPrescriptionsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string payerID;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string memberID;
    }

    /// <summary>
    /// The AddDRGToEClaim element wraps the request fields; its reply element is
    /// AddDRGToEClaimResponse.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    internal class AddDRGToEClaimRequest
    {
        [MessageBodyMember(Name = "AddDRGToEClaim", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public AddDRGToEClaimRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class AddDRGToEClaimResponse
    {
        [MessageBodyMember(Name = "AddDRGToEClaimResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public AddDRGToEClaimResponseBody Body;
    }

    /// <summary>
    /// baseRate is the only member always written; the credentials and file fields are left out
    /// when null.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class AddDRGToEClaimRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// The file bytes travel as base64 text under originalFileContent.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public byte[] originalFileContent;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string originalFileName;

        /// <summary>
        /// A decimal is written in invariant form, so a base rate of 1234.5 goes out as 1234.5
        /// whatever the local culture, and 0 goes out as 0.
        /// </summary>
        [DataMember(Order=4)]
        public decimal baseRate;
    }

    [MessageContract(IsWrapped = false)]
    internal class CheckForNewPriorAuthorizationTransactionsRequest
    {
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
    }

    /// <summary>
    /// The reply reports through its result and error text only; it carries no list of
    /// transactions.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class CheckForNewPriorAuthorizationTransactionsResponseBody
    {
        /// <summary>
        /// A missing result element leaves this at 0.
        /// </summary>
        [DataMember(Order=0)]
        public int CheckForNewPriorAuthorizationTransactionsResult;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string errorMessage;
    }

    [MessageContract(IsWrapped = false)]
    internal class GetNewPriorAuthorizationTransactionsRequest
    {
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
    }

    /// <summary>
    /// The new prior authorization transactions come back in foundTransactions as one string, next
    /// to the result and error text.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class GetNewPriorAuthorizationTransactionsResponseBody
    {
        /// <summary>
        /// Defaults to 0 when the reply omits it.
        /// </summary>
        [DataMember(Order=0)]
        public int GetNewPriorAuthorizationTransactionsResult;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string foundTransactions;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string errorMessage;
    }

    [MessageContract(IsWrapped = false)]
    internal class GetDRGDetailsRequest
    {
        [MessageBodyMember(Name = "GetDRGDetails", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetDRGDetailsRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class GetDRGDetailsResponse
    {
        [MessageBodyMember(Name = "GetDRGDetailsResponse", Namespace = "https://www.shafafiya.org/v2/", Order = 0)]
        public GetDRGDetailsResponseBody Body;
    }

    /// <summary>
    /// The request carries the credentials and the claim XML.
    /// </summary>
    [DataContract(Namespace = "https://www.shafafiya.org/v2/")]
    internal class GetDRGDetailsRequestBody
    {
        /// <summary>
        /// login and pwd are omitted when null, as in every request body.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string login;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string pwd;

        /// <summary>
        /// The claim XML is sent as the text of a string element, so its markup is escaped: an
        /// input of &lt;Claim&gt; travels as &amp;lt;Claim&amp;gt; and the service receives the
        /// original text.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string xmlClaimInput;
    }

    /// <summary>
    /// Event arguments in the AsyncCompletedEventArgs form: the base class keeps the exception, the
    /// cancelled flag and the user state, and this class adds the raw results array.
    /// </summary>
    internal class UploadTransactionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// The array holds the result values untyped, in whatever order the creator passed them.
        /// </summary>
        private readonly object[] results;

        public UploadTransactionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            // The array reference is stored, not copied, so later changes to the caller's array
            // show through.
            this.results = results;
        }
    }

    /// <summary>
    /// Same shape as the upload arguments: base state plus the stored results array.
    /// </summary>
    internal class GetNewTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetNewTransactionsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    /// <summary>
    /// Completion arguments for the download call, built the same way.
    /// </summary>
    internal class DownloadTransactionFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public DownloadTransactionFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    /// <summary>
    /// Completion arguments for the search call; results is stored by reference as passed.
    /// </summary>
    internal class SearchTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public SearchTransactionsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    /// <summary>
    /// Completion arguments for marking a transaction downloaded, same layout.
    /// </summary>
    internal class SetTransactionDownloadedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public SetTransactionDownloadedCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    /// <summary>
    /// Completion arguments for the prescriptions call, same layout.
    /// </summary>
    internal class GetPrescriptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetPrescriptionsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    /// <summary>
    /// Completion arguments for the DRG call; exception, cancellation and user state go to the base
    /// class.
    /// </summary>
    internal class AddDRGToEClaimCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public AddDRGToEClaimCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    /// <summary>
    /// Completion arguments for the prior authorization check, same layout.
    /// </summary>
    internal class CheckForNewPriorAuthorizationTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public CheckForNewPriorAuthorizationTransactionsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    /// <summary>
    /// Completion arguments for fetching new prior authorization transactions, same layout.
    /// </summary>
    internal class GetNewPriorAuthorizationTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetNewPriorAuthorizationTransactionsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    /// <summary>
    /// Completion arguments for the DRG details call, same layout.
    /// </summary>
    internal class GetDRGDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetDRGDetailsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            // As in every class above, a null results array is stored as null; the constructor
            // checks nothing.
            this.results = results;
        }
    }
}
