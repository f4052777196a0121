// The KSA post office web service contract and client: SOAP 1.1 document/literal messages of an ASMX
// service, written from the calls of KsaPostOfficeWebService (BasicHttpBinding). Its XML namespace is
// not known: the ASMX default (http://tempuri.org/) is used here and by stubs/PostOfficeServer.
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Galvelin.Connectivity.Core.KsaWebService
{
    /// <summary>
    /// The contract has three synchronous operations only. ConfigurationName matters only when an
    /// endpoint is loaded from configuration, which the client constructor below does not do.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "KsaWebService.WebServicesSoap")]
    internal interface WebServicesSoap
    {
        /// <summary>
        /// Each Action is this namespace followed by the operation name, and it must equal the
        /// SOAPAction the service dispatches on.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/UploadTransaction", ReplyAction = "*")]
        UploadTransactionResponse UploadTransaction(UploadTransactionRequest request);

        [OperationContract(Action = "http://tempuri.org/DownloadTransactionFile", ReplyAction = "*")]
        DownloadTransactionFileResponse DownloadTransactionFile(DownloadTransactionFileRequest request);

        [OperationContract(Action = "http://tempuri.org/SearchTransactions", ReplyAction = "*")]
        SearchTransactionsResponse SearchTransactions(SearchTransactionsRequest request);
    }

    /// <summary>
    /// The client exposes each operation twice. Explicit interface members pass message contracts
    /// to Channel, while public overloads take plain parameters, build the message and unpack the
    /// reply, so callers never touch the message types.
    /// </summary>
    internal class WebServicesSoapClient : ClientBase<WebServicesSoap>, WebServicesSoap
    {
        /// <summary>
        /// The caller supplies the binding and address directly, so no configuration lookup takes
        /// place.
        /// </summary>
        public WebServicesSoapClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        UploadTransactionResponse WebServicesSoap.UploadTransaction(UploadTransactionRequest request)
        {
            // ClientBase creates the channel and opens it on the first call. Faults, timeouts and
            // communication errors propagate to the caller, since nothing here catches them.
            return Channel.UploadTransaction(request);
        }

        /// <summary>
        /// Returns the service's int result and fills errorMessage and errorReport from the reply
        /// body.
        /// </summary>
        public int UploadTransaction(string login, string pwd, byte[] fileContent, string fileName, out string errorMessage, out byte[] errorReport)
        {
            // The cast reaches the explicit implementation. Without it the call would not compile,
            // because the only UploadTransaction visible on the class is this six-parameter
            // overload.
            var response = ((WebServicesSoap)this).UploadTransaction(new UploadTransactionRequest
            {
                Body = new UploadTransactionRequestBody { login = login, pwd = pwd, fileContent = fileContent, fileName = fileName }
            });
            // Every out parameter must be assigned before returning, so both are copied even on
            // success, and they are null when the reply omits them.
            errorMessage = response.Body.errorMessage;
            errorReport = response.Body.errorReport;
            // The result code is returned unchanged; nothing here interprets it.
            return response.Body.UploadTransactionResult;
        }

        DownloadTransactionFileResponse WebServicesSoap.DownloadTransactionFile(DownloadTransactionFileRequest request)
        {
            return Channel.DownloadTransactionFile(request);
        }

        /// <summary>
        /// This overload sends login, pwd and fileId, and returns the result code with three
        /// outputs.
        /// </summary>
        public int DownloadTransactionFile(string login, string pwd, string fileId, out string fileName, out byte[] file, out string errorMessage)
        {
            var response = ((WebServicesSoap)this).DownloadTransactionFile(new DownloadTransactionFileRequest
            {
                Body = new DownloadTransactionFileRequestBody { login = login, pwd = pwd, fileId = fileId }
            });
            // fileName and file are null when absent. file holds the bytes decoded from base64.
            fileName = response.Body.fileName;
            file = response.Body.file;
            errorMessage = response.Body.errorMessage;
            return response.Body.DownloadTransactionFileResult;
        }

        SearchTransactionsResponse WebServicesSoap.SearchTransactions(SearchTransactionsRequest request)
        {
            return Channel.SearchTransactions(request);
        }

        /// <summary>
        /// The parameters follow the wire order of SearchTransactionsRequestBody. The int arguments
        /// are always sent, while null strings are dropped.
        /// </summary>
        public int SearchTransactions(string login, string pwd, int direction, string callerLicense, string ePartner, int transactionID,
            int transactionStatus, string transactionFileName, string transactionFromDate, string transactionToDate, int minRecordCount,
            int maxRecordCount, out string foundTransactions, out string errorMessage)
        {
            // The order of assignments in the initializer does not affect the wire; the Order
            // attributes on SearchTransactionsRequestBody decide it.
            var response = ((WebServicesSoap)this).SearchTransactions(new SearchTransactionsRequest
            {
                Body = new SearchTransactionsRequestBody
                {
                    login = login,
                    pwd = pwd,
                    direction = direction,
                    callerLicense = callerLicense,
                    ePartner = ePartner,
                    transactionID = transactionID,
                    transactionStatus = transactionStatus,
                    transactionFileName = transactionFileName,
                    transactionFromDate = transactionFromDate,
                    transactionToDate = transactionToDate,
                    minRecordCount = minRecordCount,
                    maxRecordCount = maxRecordCount
                }
            });
            foundTransactions = response.Body.foundTransactions;
            errorMessage = response.Body.errorMessage;
            // The result is 0 if the reply lacks the element, since the int field keeps its
            // default.
            return response.Body.SearchTransactionsResult;
        }
    }

    /// <summary>
    /// These message types match the DoH V3 ones except for the namespace, so their element names
    /// and member order line up with that contract.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    internal class UploadTransactionRequest
    {
        [MessageBodyMember(Name = "UploadTransaction", Namespace = "http://tempuri.org/", Order = 0)]
        public UploadTransactionRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class UploadTransactionResponse
    {
        [MessageBodyMember(Name = "UploadTransactionResponse", Namespace = "http://tempuri.org/", Order = 0)]
        public UploadTransactionResponseBody Body;
    }

    [DataContract(Namespace = "http://tempuri.org/")]
    internal class UploadTransactionRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string login;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string pwd;

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public byte[] fileContent;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string fileName;
    }

    /// <summary>
    /// This is the only reply body of the three that carries an errorReport.
    /// </summary>
    [DataContract(Namespace = "http://tempuri.org/")]
    internal class UploadTransactionResponseBody
    {
        /// <summary>
        /// The result code is always present after reading; it reads as 0 when the element is
        /// absent.
        /// </summary>
        [DataMember(Order = 0)]
        public int UploadTransactionResult;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string errorMessage;

        /// <summary>
        /// The report bytes are decoded from base64, or null when the element is not sent.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 2)]
        public byte[] errorReport;
    }

    [MessageContract(IsWrapped = false)]
    internal class DownloadTransactionFileRequest
    {
        [MessageBodyMember(Name = "DownloadTransactionFile", Namespace = "http://tempuri.org/", Order = 0)]
        public DownloadTransactionFileRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class DownloadTransactionFileResponse
    {
        [MessageBodyMember(Name = "DownloadTransactionFileResponse", Namespace = "http://tempuri.org/", Order = 0)]
        public DownloadTransactionFileResponseBody Body;
    }

    [DataContract(Namespace = "http://tempuri.org/")]
    internal class DownloadTransactionFileRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string login;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string pwd;

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string fileId;
    }

    [DataContract(Namespace = "http://tempuri.org/")]
    internal class DownloadTransactionFileResponseBody
    {
        [DataMember(Order = 0)]
        public int DownloadTransactionFileResult;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string fileName;

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public byte[] file;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string errorMessage;
    }

    [MessageContract(IsWrapped = false)]
    internal class SearchTransactionsRequest
    {
        [MessageBodyMember(Name = "SearchTransactions", Namespace = "http://tempuri.org/", Order = 0)]
        public SearchTransactionsRequestBody Body;
    }

    [MessageContract(IsWrapped = false)]
    internal class SearchTransactionsResponse
    {
        [MessageBodyMember(Name = "SearchTransactionsResponse", Namespace = "http://tempuri.org/", Order = 0)]
        public SearchTransactionsResponseBody Body;
    }

    [DataContract(Namespace = "http://tempuri.org/")]
    internal class SearchTransactionsRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string login;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string pwd;

        /// <summary>
        /// As in the DoH V3 body, the int members are always written, even when 0.
        /// </summary>
        [DataMember(Order = 2)]
        public int direction;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string callerLicense;

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string ePartner;

        [DataMember(Order = 5)]
        public int transactionID;

        [DataMember(Order = 6)]
        public int transactionStatus;

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public string transactionFileName;

        /// <summary>
        /// The date strings pass through unformatted.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string transactionFromDate;

        [DataMember(EmitDefaultValue = false, Order = 9)]
        public string transactionToDate;

        [DataMember(Order = 10)]
        public int minRecordCount;

        [DataMember(Order = 11)]
        public int maxRecordCount;
    }

    [DataContract(Namespace = "http://tempuri.org/")]
    internal class SearchTransactionsResponseBody
    {
        /// <summary>
        /// The result code defaults to 0 when the reply lacks this element.
        /// </summary>
        [DataMember(Order = 0)]
        public int SearchTransactionsResult;

        /// <summary>
        /// Kept as a single string, or null when absent.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string foundTransactions;

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string errorMessage;
    }
}
