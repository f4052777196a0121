namespace Galvelin.Connectivity.Core.DohWebServiceV2 {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class WebservicesSoapClient : System.ServiceModel.ClientBase<WebservicesSoap>, WebservicesSoap {

        private System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate onBeginUploadTransactionDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate onEndUploadTransactionDelegate;

        private System.Threading.SendOrPostCallback onUploadTransactionCompletedDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate onBeginGetNewTransactionsDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate onEndGetNewTransactionsDelegate;

        private System.Threading.SendOrPostCallback onGetNewTransactionsCompletedDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate onBeginDownloadTransactionFileDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate onEndDownloadTransactionFileDelegate;

        private System.Threading.SendOrPostCallback onDownloadTransactionFileCompletedDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate onBeginSearchTransactionsDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate onEndSearchTransactionsDelegate;

        private System.Threading.SendOrPostCallback onSearchTransactionsCompletedDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate onBeginSetTransactionDownloadedDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate onEndSetTransactionDownloadedDelegate;

        private System.Threading.SendOrPostCallback onSetTransactionDownloadedCompletedDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate onBeginGetPrescriptionsDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate onEndGetPrescriptionsDelegate;

        private System.Threading.SendOrPostCallback onGetPrescriptionsCompletedDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate onBeginAddDRGToEClaimDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate onEndAddDRGToEClaimDelegate;

        private System.Threading.SendOrPostCallback onAddDRGToEClaimCompletedDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate onBeginCheckForNewPriorAuthorizationTransactionsDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate onEndCheckForNewPriorAuthorizationTransactionsDelegate;

        private System.Threading.SendOrPostCallback onCheckForNewPriorAuthorizationTransactionsCompletedDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate onBeginGetNewPriorAuthorizationTransactionsDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate onEndGetNewPriorAuthorizationTransactionsDelegate;

        private System.Threading.SendOrPostCallback onGetNewPriorAuthorizationTransactionsCompletedDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate onBeginGetDRGDetailsDelegate;

        private System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate onEndGetDRGDetailsDelegate;

        private System.Threading.SendOrPostCallback onGetDRGDetailsCompletedDelegate;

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
        
        public event System.EventHandler<UploadTransactionCompletedEventArgs> UploadTransactionCompleted;
        
        public event System.EventHandler<GetNewTransactionsCompletedEventArgs> GetNewTransactionsCompleted;
        
        public event System.EventHandler<DownloadTransactionFileCompletedEventArgs> DownloadTransactionFileCompleted;
        
        public event System.EventHandler<SearchTransactionsCompletedEventArgs> SearchTransactionsCompleted;
        
        public event System.EventHandler<SetTransactionDownloadedCompletedEventArgs> SetTransactionDownloadedCompleted;
        
        public event System.EventHandler<GetPrescriptionsCompletedEventArgs> GetPrescriptionsCompleted;
        
        public event System.EventHandler<AddDRGToEClaimCompletedEventArgs> AddDRGToEClaimCompleted;
        
        public event System.EventHandler<CheckForNewPriorAuthorizationTransactionsCompletedEventArgs> CheckForNewPriorAuthorizationTransactionsCompleted;
        
        public event System.EventHandler<GetNewPriorAuthorizationTransactionsCompletedEventArgs> GetNewPriorAuthorizationTransactionsCompleted;
        
        public event System.EventHandler<GetDRGDetailsCompletedEventArgs> GetDRGDetailsCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadTransactionResponse WebservicesSoap.UploadTransaction(UploadTransactionRequest request) {
            return base.Channel.UploadTransaction(request);
        }

        public int UploadTransaction(string login, string pwd, byte[] fileContent, 
                    string fileName, out string errorMessage, out byte[] errorReport) {
            UploadTransactionRequest inValue = new UploadTransactionRequest();
            inValue.Body = new UploadTransactionRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.fileContent = fileContent;
            inValue.Body.fileName = fileName;
            UploadTransactionResponse retVal = ((WebservicesSoap)(this)).UploadTransaction(inValue);
            errorMessage = retVal.Body.errorMessage;
            errorReport = retVal.Body.errorReport;
            return retVal.Body.UploadTransactionResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebservicesSoap.BeginUploadTransaction(UploadTransactionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadTransaction(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadTransaction(string login, string pwd, byte[] fileContent, string fileName, System.AsyncCallback callback, object asyncState) {
            UploadTransactionRequest inValue = new UploadTransactionRequest();
            inValue.Body = new UploadTransactionRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.fileContent = fileContent;
            inValue.Body.fileName = fileName;
            return ((WebservicesSoap)(this)).BeginUploadTransaction(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadTransactionResponse WebservicesSoap.EndUploadTransaction(System.IAsyncResult result) {
            return base.Channel.EndUploadTransaction(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndUploadTransaction(System.IAsyncResult result, out string errorMessage, out byte[] errorReport) {
            UploadTransactionResponse retVal = ((WebservicesSoap)(this)).EndUploadTransaction(result);
            errorMessage = retVal.Body.errorMessage;
            errorReport = retVal.Body.errorReport;
            return retVal.Body.UploadTransactionResult;
        }

        private System.IAsyncResult OnBeginUploadTransaction(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string login = ((string)(inValues[0]));
			string pwd = ((string)(inValues[1]));
			byte[] fileContent = ((byte[])(inValues[2]));
			string fileName = ((string)(inValues[3]));
			return this.BeginUploadTransaction(login, pwd, fileContent, fileName, callback, asyncState);
        }

        private object[] OnEndUploadTransaction(System.IAsyncResult result) {
			string errorMessage;
			byte[] errorReport;
			int retVal = this.EndUploadTransaction(result, out errorMessage, out errorReport);
			return new object[] {
					errorMessage,
					errorReport,
					retVal};
        }

        private void OnUploadTransactionCompleted(object state) {
            if ((this.UploadTransactionCompleted != null)) {
                System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadTransactionCompleted(this, new UploadTransactionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UploadTransactionAsync(string login, string pwd, byte[] fileContent, string fileName) {
            this.UploadTransactionAsync(login, pwd, fileContent, fileName, null);
        }

        public void UploadTransactionAsync(string login, string pwd, byte[] fileContent, string fileName, object userState) {
            if ((this.onBeginUploadTransactionDelegate == null)) {
                this.onBeginUploadTransactionDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate(this.OnBeginUploadTransaction);
            }
            if ((this.onEndUploadTransactionDelegate == null)) {
                this.onEndUploadTransactionDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate(this.OnEndUploadTransaction);
            }
            if ((this.onUploadTransactionCompletedDelegate == null)) {
                this.onUploadTransactionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadTransactionCompleted);
            }
            base.InvokeAsync(this.onBeginUploadTransactionDelegate, new object[] {
                        login,
                        pwd,
                        fileContent,
                        fileName}, this.onEndUploadTransactionDelegate, this.onUploadTransactionCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNewTransactionsResponse WebservicesSoap.GetNewTransactions(GetNewTransactionsRequest request) {
            return base.Channel.GetNewTransactions(request);
        }

        public int GetNewTransactions(string login, string pwd, out string xmlTransactions, out string errorMessage) {
            GetNewTransactionsRequest inValue = new GetNewTransactionsRequest();
            inValue.Body = new GetNewTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            GetNewTransactionsResponse retVal = ((WebservicesSoap)(this)).GetNewTransactions(inValue);
            xmlTransactions = retVal.Body.xmlTransactions;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetNewTransactionsResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebservicesSoap.BeginGetNewTransactions(GetNewTransactionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNewTransactions(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNewTransactions(string login, string pwd, System.AsyncCallback callback, object asyncState) {
            GetNewTransactionsRequest inValue = new GetNewTransactionsRequest();
            inValue.Body = new GetNewTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            return ((WebservicesSoap)(this)).BeginGetNewTransactions(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNewTransactionsResponse WebservicesSoap.EndGetNewTransactions(System.IAsyncResult result) {
            return base.Channel.EndGetNewTransactions(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetNewTransactions(System.IAsyncResult result, out string xmlTransactions, out string errorMessage) {
            GetNewTransactionsResponse retVal = ((WebservicesSoap)(this)).EndGetNewTransactions(result);
            xmlTransactions = retVal.Body.xmlTransactions;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetNewTransactionsResult;
        }

        private System.IAsyncResult OnBeginGetNewTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string login = ((string)(inValues[0]));
			string pwd = ((string)(inValues[1]));
			return this.BeginGetNewTransactions(login, pwd, callback, asyncState);
        }

        private object[] OnEndGetNewTransactions(System.IAsyncResult result) {
			string xmlTransactions;
			string errorMessage;
			int retVal = this.EndGetNewTransactions(result, out xmlTransactions, out errorMessage);
			return new object[] {
					xmlTransactions,
					errorMessage,
					retVal};
        }

        private void OnGetNewTransactionsCompleted(object state) {
            if ((this.GetNewTransactionsCompleted != null)) {
                System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNewTransactionsCompleted(this, new GetNewTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetNewTransactionsAsync(string login, string pwd) {
            this.GetNewTransactionsAsync(login, pwd, null);
        }

        public void GetNewTransactionsAsync(string login, string pwd, object userState) {
            if ((this.onBeginGetNewTransactionsDelegate == null)) {
                this.onBeginGetNewTransactionsDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate(this.OnBeginGetNewTransactions);
            }
            if ((this.onEndGetNewTransactionsDelegate == null)) {
                this.onEndGetNewTransactionsDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate(this.OnEndGetNewTransactions);
            }
            if ((this.onGetNewTransactionsCompletedDelegate == null)) {
                this.onGetNewTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNewTransactionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetNewTransactionsDelegate, new object[] {
                        login,
                        pwd}, this.onEndGetNewTransactionsDelegate, this.onGetNewTransactionsCompletedDelegate, userState);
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
        System.IAsyncResult WebservicesSoap.BeginDownloadTransactionFile(DownloadTransactionFileRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadTransactionFile(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDownloadTransactionFile(string login, string pwd, string fileId, System.AsyncCallback callback, object asyncState) {
            DownloadTransactionFileRequest inValue = new DownloadTransactionFileRequest();
            inValue.Body = new DownloadTransactionFileRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.fileId = fileId;
            return ((WebservicesSoap)(this)).BeginDownloadTransactionFile(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DownloadTransactionFileResponse WebservicesSoap.EndDownloadTransactionFile(System.IAsyncResult result) {
            return base.Channel.EndDownloadTransactionFile(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndDownloadTransactionFile(System.IAsyncResult result, out string fileName, out byte[] file, out string errorMessage) {
            DownloadTransactionFileResponse retVal = ((WebservicesSoap)(this)).EndDownloadTransactionFile(result);
            fileName = retVal.Body.fileName;
            file = retVal.Body.file;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.DownloadTransactionFileResult;
        }

        private System.IAsyncResult OnBeginDownloadTransactionFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string login = ((string)(inValues[0]));
			string pwd = ((string)(inValues[1]));
			string fileId = ((string)(inValues[2]));
			return this.BeginDownloadTransactionFile(login, pwd, fileId, callback, asyncState);
        }

        private object[] OnEndDownloadTransactionFile(System.IAsyncResult result) {
			string fileName;
			byte[] file;
			string errorMessage;
			int retVal = this.EndDownloadTransactionFile(result, out fileName, out file, out errorMessage);
			return new object[] {
					fileName,
					file,
					errorMessage,
					retVal};
        }

        private void OnDownloadTransactionFileCompleted(object state) {
            if ((this.DownloadTransactionFileCompleted != null)) {
                System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.DownloadTransactionFileCompleted(this, new DownloadTransactionFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DownloadTransactionFileAsync(string login, string pwd, string fileId) {
            this.DownloadTransactionFileAsync(login, pwd, fileId, null);
        }

        public void DownloadTransactionFileAsync(string login, string pwd, string fileId, object userState) {
            if ((this.onBeginDownloadTransactionFileDelegate == null)) {
                this.onBeginDownloadTransactionFileDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate(this.OnBeginDownloadTransactionFile);
            }
            if ((this.onEndDownloadTransactionFileDelegate == null)) {
                this.onEndDownloadTransactionFileDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate(this.OnEndDownloadTransactionFile);
            }
            if ((this.onDownloadTransactionFileCompletedDelegate == null)) {
                this.onDownloadTransactionFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadTransactionFileCompleted);
            }
            base.InvokeAsync(this.onBeginDownloadTransactionFileDelegate, new object[] {
                        login,
                        pwd,
                        fileId}, this.onEndDownloadTransactionFileDelegate, this.onDownloadTransactionFileCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchTransactionsResponse WebservicesSoap.SearchTransactions(SearchTransactionsRequest request) {
            return base.Channel.SearchTransactions(request);
        }

        public int SearchTransactions(string login, string pwd, int direction, string callerLicense, string ePartner, int transactionID, int transactionStatus, string transactionFileName, string transactionFromDate, string transactionToDate, int minRecordCount, int maxRecordCount, out string foundTransactions, out string errorMessage) {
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
        System.IAsyncResult WebservicesSoap.BeginSearchTransactions(SearchTransactionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearchTransactions(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSearchTransactions(string login, string pwd, int direction, string callerLicense, string ePartner, int transactionID, int transactionStatus, string transactionFileName, string transactionFromDate, string transactionToDate, int minRecordCount, int maxRecordCount, System.AsyncCallback callback, object asyncState) {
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
            return ((WebservicesSoap)(this)).BeginSearchTransactions(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchTransactionsResponse WebservicesSoap.EndSearchTransactions(System.IAsyncResult result) {
            return base.Channel.EndSearchTransactions(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndSearchTransactions(System.IAsyncResult result, out string foundTransactions, out string errorMessage) {
            SearchTransactionsResponse retVal = ((WebservicesSoap)(this)).EndSearchTransactions(result);
            foundTransactions = retVal.Body.foundTransactions;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.SearchTransactionsResult;
        }

        private System.IAsyncResult OnBeginSearchTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) 
        {
			string login = ((string)(inValues[0]));
			string pwd = ((string)(inValues[1]));
			int direction = ((int)(inValues[2]));
			string callerLicense = ((string)(inValues[3]));
			string ePartner = ((string)(inValues[4]));
			int transactionID = ((int)(inValues[5]));
			int transactionStatus = ((int)(inValues[6]));
			string transactionFileName = ((string)(inValues[7]));
			string transactionFromDate = ((string)(inValues[8]));
			string transactionToDate = ((string)(inValues[9]));
			int minRecordCount = ((int)(inValues[10]));
			int maxRecordCount = ((int)(inValues[11]));
			return this.BeginSearchTransactions(login, pwd, direction, callerLicense, ePartner, transactionID, transactionStatus, transactionFileName, transactionFromDate, transactionToDate, minRecordCount, maxRecordCount, callback, asyncState);
        }

        private object[] OnEndSearchTransactions(System.IAsyncResult result) {
			string foundTransactions;
			string errorMessage;
			int retVal = this.EndSearchTransactions(result, out foundTransactions, out errorMessage);
			return new object[] {
					foundTransactions,
					errorMessage,
					retVal};
        }

        private void OnSearchTransactionsCompleted(object state) {
            if ((this.SearchTransactionsCompleted != null)) {
                System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.SearchTransactionsCompleted(this, new SearchTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SearchTransactionsAsync(string login, string pwd, int direction, string callerLicense, string ePartner, int transactionID, int transactionStatus, string transactionFileName, string transactionFromDate, string transactionToDate, int minRecordCount, int maxRecordCount) {
            this.SearchTransactionsAsync(login, pwd, direction, callerLicense, ePartner, transactionID, transactionStatus, transactionFileName, transactionFromDate, transactionToDate, minRecordCount, maxRecordCount, null);
        }

        public void SearchTransactionsAsync(string login, string pwd, int direction, string callerLicense, string ePartner, int transactionID, int transactionStatus, string transactionFileName, string transactionFromDate, string transactionToDate, int minRecordCount, int maxRecordCount, object userState) {
            if ((this.onBeginSearchTransactionsDelegate == null)) {
                this.onBeginSearchTransactionsDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate(this.OnBeginSearchTransactions);
            }
            if ((this.onEndSearchTransactionsDelegate == null)) {
                this.onEndSearchTransactionsDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate(this.OnEndSearchTransactions);
            }
            if ((this.onSearchTransactionsCompletedDelegate == null)) {
                this.onSearchTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchTransactionsCompleted);
            }
            base.InvokeAsync(this.onBeginSearchTransactionsDelegate, new object[] {
                        login,
                        pwd,
                        direction,
                        callerLicense,
                        ePartner,
                        transactionID,
                        transactionStatus,
                        transactionFileName,
                        transactionFromDate,
                        transactionToDate,
                        minRecordCount,
                        maxRecordCount}, this.onEndSearchTransactionsDelegate, this.onSearchTransactionsCompletedDelegate, userState);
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
        System.IAsyncResult WebservicesSoap.BeginSetTransactionDownloaded(SetTransactionDownloadedRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetTransactionDownloaded(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetTransactionDownloaded(string login, string pwd, string fileId, System.AsyncCallback callback, object asyncState) {
            SetTransactionDownloadedRequest inValue = new SetTransactionDownloadedRequest();
            inValue.Body = new SetTransactionDownloadedRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.fileId = fileId;
            return ((WebservicesSoap)(this)).BeginSetTransactionDownloaded(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetTransactionDownloadedResponse WebservicesSoap.EndSetTransactionDownloaded(System.IAsyncResult result) {
            return base.Channel.EndSetTransactionDownloaded(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndSetTransactionDownloaded(System.IAsyncResult result, out string errorMessage) {
            SetTransactionDownloadedResponse retVal = ((WebservicesSoap)(this)).EndSetTransactionDownloaded(result);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.SetTransactionDownloadedResult;
        }

        private System.IAsyncResult OnBeginSetTransactionDownloaded(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string login = ((string)(inValues[0]));
			string pwd = ((string)(inValues[1]));
			string fileId = ((string)(inValues[2]));
			return this.BeginSetTransactionDownloaded(login, pwd, fileId, callback, asyncState);
        }

        private object[] OnEndSetTransactionDownloaded(System.IAsyncResult result) {
			string errorMessage;
			int retVal = this.EndSetTransactionDownloaded(result, out errorMessage);
			return new object[] {
					errorMessage,
					retVal};
        }

        private void OnSetTransactionDownloadedCompleted(object state) {
            if ((this.SetTransactionDownloadedCompleted != null)) {
                System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetTransactionDownloadedCompleted(this, new SetTransactionDownloadedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SetTransactionDownloadedAsync(string login, string pwd, string fileId) {
            this.SetTransactionDownloadedAsync(login, pwd, fileId, null);
        }

        public void SetTransactionDownloadedAsync(string login, string pwd, string fileId, object userState) {
            if ((this.onBeginSetTransactionDownloadedDelegate == null)) {
                this.onBeginSetTransactionDownloadedDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate(this.OnBeginSetTransactionDownloaded);
            }
            if ((this.onEndSetTransactionDownloadedDelegate == null)) {
                this.onEndSetTransactionDownloadedDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate(this.OnEndSetTransactionDownloaded);
            }
            if ((this.onSetTransactionDownloadedCompletedDelegate == null)) {
                this.onSetTransactionDownloadedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetTransactionDownloadedCompleted);
            }
            base.InvokeAsync(this.onBeginSetTransactionDownloadedDelegate, new object[] {
                        login,
                        pwd,
                        fileId}, this.onEndSetTransactionDownloadedDelegate, this.onSetTransactionDownloadedCompletedDelegate, userState);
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
        System.IAsyncResult WebservicesSoap.BeginGetPrescriptions(GetPrescriptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPrescriptions(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPrescriptions(string login, string pwd, string payerID, string memberID, System.AsyncCallback callback, object asyncState) {
            GetPrescriptionsRequest inValue = new GetPrescriptionsRequest();
            inValue.Body = new GetPrescriptionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.payerID = payerID;
            inValue.Body.memberID = memberID;
            return ((WebservicesSoap)(this)).BeginGetPrescriptions(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPrescriptionsResponse WebservicesSoap.EndGetPrescriptions(System.IAsyncResult result) {
            return base.Channel.EndGetPrescriptions(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetPrescriptions(System.IAsyncResult result, out byte[] prescription, out string errorMessage) {
            GetPrescriptionsResponse retVal = ((WebservicesSoap)(this)).EndGetPrescriptions(result);
            prescription = retVal.Body.prescription;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetPrescriptionsResult;
        }

        private System.IAsyncResult OnBeginGetPrescriptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string login = ((string)(inValues[0]));
			string pwd = ((string)(inValues[1]));
			string payerID = ((string)(inValues[2]));
			string memberID = ((string)(inValues[3]));
			return this.BeginGetPrescriptions(login, pwd, payerID, memberID, callback, asyncState);
        }

        private object[] OnEndGetPrescriptions(System.IAsyncResult result) {
			byte[] prescription;
			string errorMessage;
			int retVal = this.EndGetPrescriptions(result, out prescription, out errorMessage);
			return new object[] {
					prescription,
					errorMessage,
					retVal};
        }

        private void OnGetPrescriptionsCompleted(object state) {
            if ((this.GetPrescriptionsCompleted != null)) {
                System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPrescriptionsCompleted(this, new GetPrescriptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetPrescriptionsAsync(string login, string pwd, string payerID, string memberID) {
            this.GetPrescriptionsAsync(login, pwd, payerID, memberID, null);
        }

        public void GetPrescriptionsAsync(string login, string pwd, string payerID, string memberID, object userState) {
            if ((this.onBeginGetPrescriptionsDelegate == null)) {
                this.onBeginGetPrescriptionsDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate(this.OnBeginGetPrescriptions);
            }
            if ((this.onEndGetPrescriptionsDelegate == null)) {
                this.onEndGetPrescriptionsDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate(this.OnEndGetPrescriptions);
            }
            if ((this.onGetPrescriptionsCompletedDelegate == null)) {
                this.onGetPrescriptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPrescriptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetPrescriptionsDelegate, new object[] {
                        login,
                        pwd,
                        payerID,
                        memberID}, this.onEndGetPrescriptionsDelegate, this.onGetPrescriptionsCompletedDelegate, userState);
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
        System.IAsyncResult WebservicesSoap.BeginAddDRGToEClaim(AddDRGToEClaimRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddDRGToEClaim(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddDRGToEClaim(string login, string pwd, byte[] originalFileContent, string originalFileName, decimal baseRate, System.AsyncCallback callback, object asyncState) {
            AddDRGToEClaimRequest inValue = new AddDRGToEClaimRequest();
            inValue.Body = new AddDRGToEClaimRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.originalFileContent = originalFileContent;
            inValue.Body.originalFileName = originalFileName;
            inValue.Body.baseRate = baseRate;
            return ((WebservicesSoap)(this)).BeginAddDRGToEClaim(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddDRGToEClaimResponse WebservicesSoap.EndAddDRGToEClaim(System.IAsyncResult result) {
            return base.Channel.EndAddDRGToEClaim(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndAddDRGToEClaim(System.IAsyncResult result, out byte[] drgFileContent, out string drgFileName, out byte[] auditFileContent, out byte[] reportFileContent, out string errorMessage, out byte[] errorReport) {
            AddDRGToEClaimResponse retVal = ((WebservicesSoap)(this)).EndAddDRGToEClaim(result);
            drgFileContent = retVal.Body.drgFileContent;
            drgFileName = retVal.Body.drgFileName;
            auditFileContent = retVal.Body.auditFileContent;
            reportFileContent = retVal.Body.reportFileContent;
            errorMessage = retVal.Body.errorMessage;
            errorReport = retVal.Body.errorReport;
            return retVal.Body.AddDRGToEClaimResult;
        }

        private System.IAsyncResult OnBeginAddDRGToEClaim(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string login = ((string)(inValues[0]));
			string pwd = ((string)(inValues[1]));
			byte[] originalFileContent = ((byte[])(inValues[2]));
			string originalFileName = ((string)(inValues[3]));
			decimal baseRate = ((decimal)(inValues[4]));
			return this.BeginAddDRGToEClaim(login, pwd, originalFileContent, originalFileName, baseRate, callback, asyncState);
        }

        private object[] OnEndAddDRGToEClaim(System.IAsyncResult result) {
			byte[] drgFileContent;
			string drgFileName;
			byte[] auditFileContent;
			byte[] reportFileContent;
			string errorMessage;
			byte[] errorReport;
			int retVal = this.EndAddDRGToEClaim(result, out drgFileContent, out drgFileName, out auditFileContent, out reportFileContent, out errorMessage, out errorReport);
			return new object[] {
					drgFileContent,
					drgFileName,
					auditFileContent,
					reportFileContent,
					errorMessage,
					errorReport,
					retVal};
        }

        private void OnAddDRGToEClaimCompleted(object state) {
            if ((this.AddDRGToEClaimCompleted != null)) {
                System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.AddDRGToEClaimCompleted(this, new AddDRGToEClaimCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void AddDRGToEClaimAsync(string login, string pwd, byte[] originalFileContent, string originalFileName, decimal baseRate) {
            this.AddDRGToEClaimAsync(login, pwd, originalFileContent, originalFileName, baseRate, null);
        }

        public void AddDRGToEClaimAsync(string login, string pwd, byte[] originalFileContent, string originalFileName, decimal baseRate, object userState) {
            if ((this.onBeginAddDRGToEClaimDelegate == null)) {
                this.onBeginAddDRGToEClaimDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate(this.OnBeginAddDRGToEClaim);
            }
            if ((this.onEndAddDRGToEClaimDelegate == null)) {
                this.onEndAddDRGToEClaimDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate(this.OnEndAddDRGToEClaim);
            }
            if ((this.onAddDRGToEClaimCompletedDelegate == null)) {
                this.onAddDRGToEClaimCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddDRGToEClaimCompleted);
            }
            base.InvokeAsync(this.onBeginAddDRGToEClaimDelegate, new object[] {
                        login,
                        pwd,
                        originalFileContent,
                        originalFileName,
                        baseRate}, this.onEndAddDRGToEClaimDelegate, this.onAddDRGToEClaimCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CheckForNewPriorAuthorizationTransactionsResponse WebservicesSoap.CheckForNewPriorAuthorizationTransactions(CheckForNewPriorAuthorizationTransactionsRequest request) {
            return base.Channel.CheckForNewPriorAuthorizationTransactions(request);
        }

        public int CheckForNewPriorAuthorizationTransactions(string login, string pwd, out string errorMessage) {
            CheckForNewPriorAuthorizationTransactionsRequest inValue = new CheckForNewPriorAuthorizationTransactionsRequest();
            inValue.Body = new CheckForNewPriorAuthorizationTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            CheckForNewPriorAuthorizationTransactionsResponse retVal = ((WebservicesSoap)(this)).CheckForNewPriorAuthorizationTransactions(inValue);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.CheckForNewPriorAuthorizationTransactionsResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebservicesSoap.BeginCheckForNewPriorAuthorizationTransactions(CheckForNewPriorAuthorizationTransactionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckForNewPriorAuthorizationTransactions(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckForNewPriorAuthorizationTransactions(string login, string pwd, System.AsyncCallback callback, object asyncState) {
            CheckForNewPriorAuthorizationTransactionsRequest inValue = new CheckForNewPriorAuthorizationTransactionsRequest();
            inValue.Body = new CheckForNewPriorAuthorizationTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            return ((WebservicesSoap)(this)).BeginCheckForNewPriorAuthorizationTransactions(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CheckForNewPriorAuthorizationTransactionsResponse WebservicesSoap.EndCheckForNewPriorAuthorizationTransactions(System.IAsyncResult result) {
            return base.Channel.EndCheckForNewPriorAuthorizationTransactions(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCheckForNewPriorAuthorizationTransactions(System.IAsyncResult result, out string errorMessage) {
            CheckForNewPriorAuthorizationTransactionsResponse retVal = ((WebservicesSoap)(this)).EndCheckForNewPriorAuthorizationTransactions(result);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.CheckForNewPriorAuthorizationTransactionsResult;
        }

        private System.IAsyncResult OnBeginCheckForNewPriorAuthorizationTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string login = ((string)(inValues[0]));
			string pwd = ((string)(inValues[1]));
			return this.BeginCheckForNewPriorAuthorizationTransactions(login, pwd, callback, asyncState);
        }

        private object[] OnEndCheckForNewPriorAuthorizationTransactions(System.IAsyncResult result) {
			string errorMessage;
			int retVal = this.EndCheckForNewPriorAuthorizationTransactions(result, out errorMessage);
			return new object[] {
					errorMessage,
					retVal};
        }

        private void OnCheckForNewPriorAuthorizationTransactionsCompleted(object state) {
            if ((this.CheckForNewPriorAuthorizationTransactionsCompleted != null)) {
                System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckForNewPriorAuthorizationTransactionsCompleted(this, new CheckForNewPriorAuthorizationTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CheckForNewPriorAuthorizationTransactionsAsync(string login, string pwd) {
            this.CheckForNewPriorAuthorizationTransactionsAsync(login, pwd, null);
        }

        public void CheckForNewPriorAuthorizationTransactionsAsync(string login, string pwd, object userState) {
            if ((this.onBeginCheckForNewPriorAuthorizationTransactionsDelegate == null)) {
                this.onBeginCheckForNewPriorAuthorizationTransactionsDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate(this.OnBeginCheckForNewPriorAuthorizationTransactions);
            }
            if ((this.onEndCheckForNewPriorAuthorizationTransactionsDelegate == null)) {
                this.onEndCheckForNewPriorAuthorizationTransactionsDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate(this.OnEndCheckForNewPriorAuthorizationTransactions);
            }
            if ((this.onCheckForNewPriorAuthorizationTransactionsCompletedDelegate == null)) {
                this.onCheckForNewPriorAuthorizationTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckForNewPriorAuthorizationTransactionsCompleted);
            }
            base.InvokeAsync(this.onBeginCheckForNewPriorAuthorizationTransactionsDelegate, new object[] {
                        login,
                        pwd}, this.onEndCheckForNewPriorAuthorizationTransactionsDelegate, this.onCheckForNewPriorAuthorizationTransactionsCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNewPriorAuthorizationTransactionsResponse WebservicesSoap.GetNewPriorAuthorizationTransactions(GetNewPriorAuthorizationTransactionsRequest request) {
            return base.Channel.GetNewPriorAuthorizationTransactions(request);
        }

        public int GetNewPriorAuthorizationTransactions(string login, string pwd, out string foundTransactions, out string errorMessage) {
            GetNewPriorAuthorizationTransactionsRequest inValue = new GetNewPriorAuthorizationTransactionsRequest();
            inValue.Body = new GetNewPriorAuthorizationTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            GetNewPriorAuthorizationTransactionsResponse retVal = ((WebservicesSoap)(this)).GetNewPriorAuthorizationTransactions(inValue);
            foundTransactions = retVal.Body.foundTransactions;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetNewPriorAuthorizationTransactionsResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebservicesSoap.BeginGetNewPriorAuthorizationTransactions(GetNewPriorAuthorizationTransactionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNewPriorAuthorizationTransactions(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNewPriorAuthorizationTransactions(string login, string pwd, System.AsyncCallback callback, object asyncState) {
            GetNewPriorAuthorizationTransactionsRequest inValue = new GetNewPriorAuthorizationTransactionsRequest();
            inValue.Body = new GetNewPriorAuthorizationTransactionsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            return ((WebservicesSoap)(this)).BeginGetNewPriorAuthorizationTransactions(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNewPriorAuthorizationTransactionsResponse WebservicesSoap.EndGetNewPriorAuthorizationTransactions(System.IAsyncResult result) {
            return base.Channel.EndGetNewPriorAuthorizationTransactions(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetNewPriorAuthorizationTransactions(System.IAsyncResult result, out string foundTransactions, out string errorMessage) {
            GetNewPriorAuthorizationTransactionsResponse retVal = ((WebservicesSoap)(this)).EndGetNewPriorAuthorizationTransactions(result);
            foundTransactions = retVal.Body.foundTransactions;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetNewPriorAuthorizationTransactionsResult;
        }

        private System.IAsyncResult OnBeginGetNewPriorAuthorizationTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string login = ((string)(inValues[0]));
			string pwd = ((string)(inValues[1]));
			return this.BeginGetNewPriorAuthorizationTransactions(login, pwd, callback, asyncState);
        }

        private object[] OnEndGetNewPriorAuthorizationTransactions(System.IAsyncResult result) {
			string foundTransactions;
			string errorMessage;
			int retVal = this.EndGetNewPriorAuthorizationTransactions(result, out foundTransactions, out errorMessage);
			return new object[] {
					foundTransactions,
					errorMessage,
					retVal};
        }

        private void OnGetNewPriorAuthorizationTransactionsCompleted(object state) {
            if ((this.GetNewPriorAuthorizationTransactionsCompleted != null)) {
                System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNewPriorAuthorizationTransactionsCompleted(this, new GetNewPriorAuthorizationTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetNewPriorAuthorizationTransactionsAsync(string login, string pwd) {
            this.GetNewPriorAuthorizationTransactionsAsync(login, pwd, null);
        }

        public void GetNewPriorAuthorizationTransactionsAsync(string login, string pwd, object userState) {
            if ((this.onBeginGetNewPriorAuthorizationTransactionsDelegate == null)) {
                this.onBeginGetNewPriorAuthorizationTransactionsDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate(this.OnBeginGetNewPriorAuthorizationTransactions);
            }
            if ((this.onEndGetNewPriorAuthorizationTransactionsDelegate == null)) {
                this.onEndGetNewPriorAuthorizationTransactionsDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate(this.OnEndGetNewPriorAuthorizationTransactions);
            }
            if ((this.onGetNewPriorAuthorizationTransactionsCompletedDelegate == null)) {
                this.onGetNewPriorAuthorizationTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNewPriorAuthorizationTransactionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetNewPriorAuthorizationTransactionsDelegate, new object[] {
                        login,
                        pwd}, this.onEndGetNewPriorAuthorizationTransactionsDelegate, this.onGetNewPriorAuthorizationTransactionsCompletedDelegate, userState);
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
        System.IAsyncResult WebservicesSoap.BeginGetDRGDetails(GetDRGDetailsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDRGDetails(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDRGDetails(string login, string pwd, string xmlClaimInput, System.AsyncCallback callback, object asyncState) {
            GetDRGDetailsRequest inValue = new GetDRGDetailsRequest();
            inValue.Body = new GetDRGDetailsRequestBody();
            inValue.Body.login = login;
            inValue.Body.pwd = pwd;
            inValue.Body.xmlClaimInput = xmlClaimInput;
            return ((WebservicesSoap)(this)).BeginGetDRGDetails(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDRGDetailsResponse WebservicesSoap.EndGetDRGDetails(System.IAsyncResult result) {
            return base.Channel.EndGetDRGDetails(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetDRGDetails(System.IAsyncResult result, out string xmlDRGDetails, out byte[] auditFileContent, out byte[] reportFileContent, out string errorMessage) {
            GetDRGDetailsResponse retVal = ((WebservicesSoap)(this)).EndGetDRGDetails(result);
            xmlDRGDetails = retVal.Body.xmlDRGDetails;
            auditFileContent = retVal.Body.auditFileContent;
            reportFileContent = retVal.Body.reportFileContent;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetDRGDetailsResult;
        }

        private System.IAsyncResult OnBeginGetDRGDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string login = ((string)(inValues[0]));
			string pwd = ((string)(inValues[1]));
			string xmlClaimInput = ((string)(inValues[2]));
			return this.BeginGetDRGDetails(login, pwd, xmlClaimInput, callback, asyncState);
        }

        private object[] OnEndGetDRGDetails(System.IAsyncResult result) {
			string xmlDRGDetails;
			byte[] auditFileContent;
			byte[] reportFileContent;
			string errorMessage;
			int retVal = this.EndGetDRGDetails(result, out xmlDRGDetails, out auditFileContent, out reportFileContent, out errorMessage);
			return new object[] {
					xmlDRGDetails,
					auditFileContent,
					reportFileContent,
					errorMessage,
					retVal};
        }

        private void OnGetDRGDetailsCompleted(object state) {
            if ((this.GetDRGDetailsCompleted != null)) {
                System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebservicesSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDRGDetailsCompleted(this, new GetDRGDetailsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetDRGDetailsAsync(string login, string pwd, string xmlClaimInput) {
            this.GetDRGDetailsAsync(login, pwd, xmlClaimInput, null);
        }

        public void GetDRGDetailsAsync(string login, string pwd, string xmlClaimInput, object userState) {
            if ((this.onBeginGetDRGDetailsDelegate == null)) {
                this.onBeginGetDRGDetailsDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.BeginOperationDelegate(this.OnBeginGetDRGDetails);
            }
            if ((this.onEndGetDRGDetailsDelegate == null)) {
                this.onEndGetDRGDetailsDelegate = new System.ServiceModel.ClientBase<WebservicesSoap>.EndOperationDelegate(this.OnEndGetDRGDetails);
            }
            if ((this.onGetDRGDetailsCompletedDelegate == null)) {
                this.onGetDRGDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDRGDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginGetDRGDetailsDelegate, new object[] {
                        login,
                        pwd,
                        xmlClaimInput}, this.onEndGetDRGDetailsDelegate, this.onGetDRGDetailsCompletedDelegate, userState);
        }
    }
}
