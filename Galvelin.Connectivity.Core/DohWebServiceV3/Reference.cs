namespace Galvelin.Connectivity.Core.DohWebServiceV3 {
    using System.Runtime.Serialization;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://www.shafafiya.org/v2/")]
    internal class GetDRGDetailsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int GetDRGDetailsResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string xmlDRGDetails;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public byte[] auditFileContent;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public byte[] reportFileContent;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string errorMessage;
        
        public GetDRGDetailsResponseBody() {
        }
        
        public GetDRGDetailsResponseBody(int GetDRGDetailsResult, string xmlDRGDetails, byte[] auditFileContent, byte[] reportFileContent, string errorMessage) {
            this.GetDRGDetailsResult = GetDRGDetailsResult;
            this.xmlDRGDetails = xmlDRGDetails;
            this.auditFileContent = auditFileContent;
            this.reportFileContent = reportFileContent;
            this.errorMessage = errorMessage;
        }
    }
}


namespace Galvelin.Connectivity.Core.DohWebServiceV3 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class WebservicesSoapClient : System.ServiceModel.ClientBase<WebservicesSoap>, WebservicesSoap {
        
        public WebservicesSoapClient() {
        }
        
        public WebservicesSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WebservicesSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebservicesSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebservicesSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadTransactionResponse WebservicesSoap.UploadTransaction(UploadTransactionRequest request) {
            return base.Channel.UploadTransaction(request);
        }
        
        public int UploadTransaction(string login, string pwd, byte[] fileContent, string fileName, out string errorMessage, out byte[] errorReport, out string TransactionID) {
            UploadTransactionRequest inValue = new UploadTransactionRequest();
            inValue.Body = new UploadTransactionRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.fileContent = fileContent;
            inValue.Body.fileName = fileName;
            UploadTransactionResponse retVal = ((WebservicesSoap)(this)).UploadTransaction(inValue);
            errorMessage = retVal.Body.errorMessage;
            errorReport = retVal.Body.errorReport;
            TransactionID = retVal.Body.TransactionID;
            return retVal.Body.UploadTransactionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UploadTransactionResponse> WebservicesSoap.UploadTransactionAsync(UploadTransactionRequest request) {
            return base.Channel.UploadTransactionAsync(request);
        }
        
        public System.Threading.Tasks.Task<UploadTransactionResponse> UploadTransactionAsync(string login, string pwd, byte[] fileContent, string fileName) {
            UploadTransactionRequest inValue = new UploadTransactionRequest();
            inValue.Body = new UploadTransactionRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.fileContent = fileContent;
            inValue.Body.fileName = fileName;
            return ((WebservicesSoap)(this)).UploadTransactionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNewTransactionsResponse WebservicesSoap.GetNewTransactions(GetNewTransactionsRequest request) {
            return base.Channel.GetNewTransactions(request);
        }
        
        public int GetNewTransactions(string login, string pwd, string SenderID, out string xmlTransactions, out string errorMessage) {
            GetNewTransactionsRequest inValue = new GetNewTransactionsRequest();
            inValue.Body = new GetNewTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.SenderID = SenderID;
            GetNewTransactionsResponse retVal = ((WebservicesSoap)(this)).GetNewTransactions(inValue);
            xmlTransactions = retVal.Body.xmlTransactions;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetNewTransactionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetNewTransactionsResponse> WebservicesSoap.GetNewTransactionsAsync(GetNewTransactionsRequest request) {
            return base.Channel.GetNewTransactionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetNewTransactionsResponse> GetNewTransactionsAsync(string login, string pwd, string SenderID) {
            GetNewTransactionsRequest inValue = new GetNewTransactionsRequest();
            inValue.Body = new GetNewTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.SenderID = SenderID;
            return ((WebservicesSoap)(this)).GetNewTransactionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DownloadTransactionFileResponse WebservicesSoap.DownloadTransactionFile(DownloadTransactionFileRequest request) {
            return base.Channel.DownloadTransactionFile(request);
        }
        
        public int DownloadTransactionFile(string login, string pwd, string fileId, out string fileName, out byte[] file, out string errorMessage) {
            DownloadTransactionFileRequest inValue = new DownloadTransactionFileRequest();
            inValue.Body = new DownloadTransactionFileRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.fileId = fileId;
            DownloadTransactionFileResponse retVal = ((WebservicesSoap)(this)).DownloadTransactionFile(inValue);
            fileName = retVal.Body.fileName;
            file = retVal.Body.file;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.DownloadTransactionFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DownloadTransactionFileResponse> WebservicesSoap.DownloadTransactionFileAsync(DownloadTransactionFileRequest request) {
            return base.Channel.DownloadTransactionFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<DownloadTransactionFileResponse> DownloadTransactionFileAsync(string login, string pwd, string fileId) {
            DownloadTransactionFileRequest inValue = new DownloadTransactionFileRequest();
            inValue.Body = new DownloadTransactionFileRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.fileId = fileId;
            return ((WebservicesSoap)(this)).DownloadTransactionFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchTransactionsResponse WebservicesSoap.SearchTransactions(SearchTransactionsRequest request) {
            return base.Channel.SearchTransactions(request);
        }
        
        public int SearchTransactions(
                    string login, 
                    string pwd, 
                    int direction, 
                    string callerLicense, 
                    string ePartner, 
                    int transactionID, 
                    int transactionStatus, 
                    string transactionFileName, 
                    string transactionFromDate, 
                    string transactionToDate, 
                    int minRecordCount, 
                    int maxRecordCount, 
                    out string foundTransactions, 
                    out string errorMessage) {
            SearchTransactionsRequest inValue = new SearchTransactionsRequest();
            inValue.Body = new SearchTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.direction = direction;
            inValue.Body.callerLicense = callerLicense;
            inValue.Body.ePartner = ePartner;
            inValue.Body.transactionID = transactionID;
            inValue.Body.transactionStatus = transactionStatus;
            inValue.Body.transactionFileName = transactionFileName;
            inValue.Body.transactionFromDate = transactionFromDate;
            inValue.Body.transactionToDate = transactionToDate;
            inValue.Body.minRecordCount = minRecordCount;
            inValue.Body.maxRecordCount = maxRecordCount;
            SearchTransactionsResponse retVal = ((WebservicesSoap)(this)).SearchTransactions(inValue);
            foundTransactions = retVal.Body.foundTransactions;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.SearchTransactionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SearchTransactionsResponse> WebservicesSoap.SearchTransactionsAsync(SearchTransactionsRequest request) {
            return base.Channel.SearchTransactionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<SearchTransactionsResponse> SearchTransactionsAsync(
                    string login, 
                    string pwd, 
                    int direction, 
                    string callerLicense, 
                    string ePartner, 
                    int transactionID, 
                    int transactionStatus, 
                    string transactionFileName, 
                    string transactionFromDate, 
                    string transactionToDate, 
                    int minRecordCount, 
                    int maxRecordCount) {
            SearchTransactionsRequest inValue = new SearchTransactionsRequest();
            inValue.Body = new SearchTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.direction = direction;
            inValue.Body.callerLicense = callerLicense;
            inValue.Body.ePartner = ePartner;
            inValue.Body.transactionID = transactionID;
            inValue.Body.transactionStatus = transactionStatus;
            inValue.Body.transactionFileName = transactionFileName;
            inValue.Body.transactionFromDate = transactionFromDate;
            inValue.Body.transactionToDate = transactionToDate;
            inValue.Body.minRecordCount = minRecordCount;
            inValue.Body.maxRecordCount = maxRecordCount;
            return ((WebservicesSoap)(this)).SearchTransactionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetTransactionDownloadedResponse WebservicesSoap.SetTransactionDownloaded(SetTransactionDownloadedRequest request) {
            return base.Channel.SetTransactionDownloaded(request);
        }
        
        public int SetTransactionDownloaded(string login, string pwd, string fileId, out string errorMessage) {
            SetTransactionDownloadedRequest inValue = new SetTransactionDownloadedRequest();
            inValue.Body = new SetTransactionDownloadedRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.fileId = fileId;
            SetTransactionDownloadedResponse retVal = ((WebservicesSoap)(this)).SetTransactionDownloaded(inValue);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.SetTransactionDownloadedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SetTransactionDownloadedResponse> WebservicesSoap.SetTransactionDownloadedAsync(SetTransactionDownloadedRequest request) {
            return base.Channel.SetTransactionDownloadedAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetTransactionDownloadedResponse> SetTransactionDownloadedAsync(string login, string pwd, string fileId) {
            SetTransactionDownloadedRequest inValue = new SetTransactionDownloadedRequest();
            inValue.Body = new SetTransactionDownloadedRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.fileId = fileId;
            return ((WebservicesSoap)(this)).SetTransactionDownloadedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPrescriptionsResponse WebservicesSoap.GetPrescriptions(GetPrescriptionsRequest request) {
            return base.Channel.GetPrescriptions(request);
        }
        
        public int GetPrescriptions(string login, string pwd, string payerID, string memberID, out byte[] prescription, out string errorMessage) {
            GetPrescriptionsRequest inValue = new GetPrescriptionsRequest();
            inValue.Body = new GetPrescriptionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.payerID = payerID;
            inValue.Body.memberID = memberID;
            GetPrescriptionsResponse retVal = ((WebservicesSoap)(this)).GetPrescriptions(inValue);
            prescription = retVal.Body.prescription;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetPrescriptionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPrescriptionsResponse> WebservicesSoap.GetPrescriptionsAsync(GetPrescriptionsRequest request) {
            return base.Channel.GetPrescriptionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPrescriptionsResponse> GetPrescriptionsAsync(string login, string pwd, string payerID, string memberID) {
            GetPrescriptionsRequest inValue = new GetPrescriptionsRequest();
            inValue.Body = new GetPrescriptionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.payerID = payerID;
            inValue.Body.memberID = memberID;
            return ((WebservicesSoap)(this)).GetPrescriptionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddDRGToEClaimResponse WebservicesSoap.AddDRGToEClaim(AddDRGToEClaimRequest request) {
            return base.Channel.AddDRGToEClaim(request);
        }
        
        public int AddDRGToEClaim(string login, string pwd, byte[] originalFileContent, string originalFileName, decimal baseRate, out byte[] drgFileContent, out string drgFileName, out byte[] auditFileContent, out byte[] reportFileContent, out string errorMessage, out byte[] errorReport) {
            AddDRGToEClaimRequest inValue = new AddDRGToEClaimRequest();
            inValue.Body = new AddDRGToEClaimRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.originalFileContent = originalFileContent;
            inValue.Body.originalFileName = originalFileName;
            inValue.Body.baseRate = baseRate;
            AddDRGToEClaimResponse retVal = ((WebservicesSoap)(this)).AddDRGToEClaim(inValue);
            drgFileContent = retVal.Body.drgFileContent;
            drgFileName = retVal.Body.drgFileName;
            auditFileContent = retVal.Body.auditFileContent;
            reportFileContent = retVal.Body.reportFileContent;
            errorMessage = retVal.Body.errorMessage;
            errorReport = retVal.Body.errorReport;
            return retVal.Body.AddDRGToEClaimResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddDRGToEClaimResponse> WebservicesSoap.AddDRGToEClaimAsync(AddDRGToEClaimRequest request) {
            return base.Channel.AddDRGToEClaimAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddDRGToEClaimResponse> AddDRGToEClaimAsync(string login, string pwd, byte[] originalFileContent, string originalFileName, decimal baseRate) {
            AddDRGToEClaimRequest inValue = new AddDRGToEClaimRequest();
            inValue.Body = new AddDRGToEClaimRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.originalFileContent = originalFileContent;
            inValue.Body.originalFileName = originalFileName;
            inValue.Body.baseRate = baseRate;
            return ((WebservicesSoap)(this)).AddDRGToEClaimAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CheckForNewPriorAuthorizationTransactionsResponse WebservicesSoap.CheckForNewPriorAuthorizationTransactions(CheckForNewPriorAuthorizationTransactionsRequest request) {
            return base.Channel.CheckForNewPriorAuthorizationTransactions(request);
        }
        
        public int CheckForNewPriorAuthorizationTransactions(string login, string pwd, string SenderID, out string errorMessage) {
            CheckForNewPriorAuthorizationTransactionsRequest inValue = new CheckForNewPriorAuthorizationTransactionsRequest();
            inValue.Body = new CheckForNewPriorAuthorizationTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.SenderID = SenderID;
            CheckForNewPriorAuthorizationTransactionsResponse retVal = ((WebservicesSoap)(this)).CheckForNewPriorAuthorizationTransactions(inValue);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.CheckForNewPriorAuthorizationTransactionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CheckForNewPriorAuthorizationTransactionsResponse> WebservicesSoap.CheckForNewPriorAuthorizationTransactionsAsync(CheckForNewPriorAuthorizationTransactionsRequest request) {
            return base.Channel.CheckForNewPriorAuthorizationTransactionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<CheckForNewPriorAuthorizationTransactionsResponse> CheckForNewPriorAuthorizationTransactionsAsync(string login, string pwd, string SenderID) {
            CheckForNewPriorAuthorizationTransactionsRequest inValue = new CheckForNewPriorAuthorizationTransactionsRequest();
            inValue.Body = new CheckForNewPriorAuthorizationTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.SenderID = SenderID;
            return ((WebservicesSoap)(this)).CheckForNewPriorAuthorizationTransactionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNewPriorAuthorizationTransactionsResponse WebservicesSoap.GetNewPriorAuthorizationTransactions(GetNewPriorAuthorizationTransactionsRequest request) {
            return base.Channel.GetNewPriorAuthorizationTransactions(request);
        }
        
        public int GetNewPriorAuthorizationTransactions(string login, string pwd, string SenderID, out string foundTransactions, out string errorMessage) {
            GetNewPriorAuthorizationTransactionsRequest inValue = new GetNewPriorAuthorizationTransactionsRequest();
            inValue.Body = new GetNewPriorAuthorizationTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.SenderID = SenderID;
            GetNewPriorAuthorizationTransactionsResponse retVal = ((WebservicesSoap)(this)).GetNewPriorAuthorizationTransactions(inValue);
            foundTransactions = retVal.Body.foundTransactions;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetNewPriorAuthorizationTransactionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetNewPriorAuthorizationTransactionsResponse> WebservicesSoap.GetNewPriorAuthorizationTransactionsAsync(GetNewPriorAuthorizationTransactionsRequest request) {
            return base.Channel.GetNewPriorAuthorizationTransactionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetNewPriorAuthorizationTransactionsResponse> GetNewPriorAuthorizationTransactionsAsync(string login, string pwd, string SenderID) {
            GetNewPriorAuthorizationTransactionsRequest inValue = new GetNewPriorAuthorizationTransactionsRequest();
            inValue.Body = new GetNewPriorAuthorizationTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.SenderID = SenderID;
            return ((WebservicesSoap)(this)).GetNewPriorAuthorizationTransactionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDRGDetailsResponse WebservicesSoap.GetDRGDetails(GetDRGDetailsRequest request) {
            return base.Channel.GetDRGDetails(request);
        }
        
        public int GetDRGDetails(string login, string pwd, string xmlClaimInput, out string xmlDRGDetails, out byte[] auditFileContent, out byte[] reportFileContent, out string errorMessage) {
            GetDRGDetailsRequest inValue = new GetDRGDetailsRequest();
            inValue.Body = new GetDRGDetailsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.xmlClaimInput = xmlClaimInput;
            GetDRGDetailsResponse retVal = ((WebservicesSoap)(this)).GetDRGDetails(inValue);
            xmlDRGDetails = retVal.Body.xmlDRGDetails;
            auditFileContent = retVal.Body.auditFileContent;
            reportFileContent = retVal.Body.reportFileContent;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetDRGDetailsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDRGDetailsResponse> WebservicesSoap.GetDRGDetailsAsync(GetDRGDetailsRequest request) {
            return base.Channel.GetDRGDetailsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDRGDetailsResponse> GetDRGDetailsAsync(string login, string pwd, string xmlClaimInput) {
            GetDRGDetailsRequest inValue = new GetDRGDetailsRequest();
            inValue.Body = new GetDRGDetailsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.xmlClaimInput = xmlClaimInput;
            return ((WebservicesSoap)(this)).GetDRGDetailsAsync(inValue);
        }
    }
}
