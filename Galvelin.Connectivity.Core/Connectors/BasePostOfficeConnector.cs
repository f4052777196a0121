using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Galvelin.Common.Templates;
using Galvelin.Connect.Entities;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Core.Exceptions;
using Galvelin.Connectivity.Core.Extensions;
using Galvelin.Connectivity.Core.WebServices;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Settings.Exceptions;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// The base class for all post office connectors implementation.
    /// </summary>
    internal abstract class BasePostOfficeConnector : PostOfficeLoginDependentConnector<IPostOfficeWebService>, IPostOfficeConnector
    {
        #region Constants

        protected const string ERROR_REQUEST_SETTINGS_IS_NULL = "Request settings is not provided.";
        protected const string ERROR_LOGIN_IS_NULL = "Login is null.";
        private const string ERROR_LOGINS_LIST_IS_EMPTY = "Logins list is empty.";
        private const string ERROR_FILE_ID_IS_EMPTY = "FileId is null or empty.";
        protected const string ERROR_RESPONSE_WITH_UNEXPECTED_RESULT = "Unexpected response from the Post Office web service. Refer to log files for more technical details.";

        #endregion

        #region Constructor

        protected BasePostOfficeConnector(IConnectivitySettings settings) : base(settings)
        {
        }

        #endregion

        #region Private methods

        private SearchResponse SearchInDefaultMode(PostOfficeLogin login, SearchingSettings request)
        {
            "Make a search transaction request to Web Service...".ToLog();

            SearchResponse response;

            try
            {
                "WebService method to search a transaction file is executing".ToLog();

                response = InitializeWebService(login).SearchTransactions(request);
            }
            catch (ExpectedPostOfficeTypeException e)
            {
                $"Caught an exception while creating a new instance of a web service: \n {e}".ToLog(log4net.Core.Level.Error);
                // A login whose type does not match this connector's environment becomes a
                // WrongParameter response instead of an exception.
                return new SearchResponse(ShafafiyaReplyCodeEnum.WrongParameter, "Login Post Office Type is not related to expected PostOffice environment.");
            }

            // A null reply from the web service is turned into UnexpectedError, so callers never
            // see a null response.
            response = response ?? new SearchResponse(ShafafiyaReplyCodeEnum.UnexpectedError, ERROR_RESPONSE_WITH_UNEXPECTED_RESULT);

            "Analyzing of the response".ToLog();
            if (!response.IsSuccess)
            {
                "Response code is not Success. Exit from searching logic.".ToLog();
                return response;
            }

            $"Amount of found files : {response.FoundedFiles.Count}".ToLog();

            return response;
        }

        /// <summary>
        /// Recursive search that keeps halving date ranges until each piece returns fewer records
        /// than the web service limit or can no longer be split. Results from every level go into
        /// one bag and are merged once at the end.
        /// </summary>
        private SearchResponse SearchAllTransaction(PostOfficeLogin login, SearchingSettings request)
        {
            "Mode is advanced. It should get all transactions file from a date range if it is provided.".ToLog();

            "Split search request if must be divided for the env type".ToLog();
            // One request can turn into several chunks, depending on the Post Office type of the
            // login.
            var requestList = request.SplitByPostOfficeType(login.PostOfficeType);

            var searchingResultsList = new ConcurrentBag<SearchResponse>();

            "Request data from each range".ToLog();
            Parallel.ForEach(requestList, reqChunk =>
            {
                "Make a default request inside of SearchingAllTransactions".ToLog();
                var isTimeoutExceptionCaught = false;
                // This placeholder is kept only when a timeout was caught and the range could not
                // be split further.
                var searchingResult = new SearchResponse(ShafafiyaReplyCodeEnum.UnexpectedError, ERROR_RESPONSE_WITH_UNEXPECTED_RESULT);

                try
                {
                    searchingResult = SearchInDefaultMode(login, reqChunk);
                }
                catch (Exception exception)
                {
                    // Only a WebServiceException wrapping a TimeoutException is absorbed; it is
                    // treated like a full page so the range gets split and retried in smaller
                    // pieces. Any other exception propagates out of Parallel.ForEach as an
                    // AggregateException.
                    isTimeoutExceptionCaught = exception is WebServiceException && exception.InnerException is TimeoutException;
                    if (!isTimeoutExceptionCaught)
                    {
                        throw;
                    }
                }

                "Split the date range on two similar chunks".ToLog();
                // The splitter comes from the top-level request, not from the chunk, so every
                // recursion level uses the same splitter.
                var splitResult = request.SearchSettingsSplitter.Split(reqChunk);
                var isSplit = splitResult.Item1;
                var chunkedSettings = splitResult.Item2;

                // A chunk is accepted as is when it cannot be split, or when it did not time out
                // and returned fewer records than the service limit. A result that hits the limit
                // exactly may be truncated, so it is split rather than trusted. A timed-out chunk
                // that cannot be split is added as the UnexpectedError placeholder.
                if (!isSplit || !isTimeoutExceptionCaught && searchingResult.FoundedFiles.Count < ConnectivitySettings.SearchSettings.WebServiceLimitOfRecords)
                {
                    $"The count of records is not equal to {ConnectivitySettings.SearchSettings.WebServiceLimitOfRecords} or date range could not be split".ToLog(log4net.Core.Level.Warn);

                    "Return data as the WebServer responded".ToLog();
                    searchingResultsList.Add(searchingResult);

                    return;
                }

                "Request data from each range".ToLog();
                Parallel.ForEach(chunkedSettings, req =>
                {
                    // Checked before each sub-search so that later ranges are skipped once the
                    // collected results exceed the limit. Branches already running still finish,
                    // so the merged total can go beyond the limit.
                    if (request.SearchResponseService.IsLimitOfMaxCountOfRecordsExceeded(searchingResultsList.ToList()))
                    {
                        return;
                    }

                    // Each half goes through SearchAllTransaction again, so its own environment
                    // split and timeout handling apply, and its result is already merged before it
                    // is added here.
                    var response = SearchAllTransaction(login, req) ?? new SearchResponse(ShafafiyaReplyCodeEnum.UnexpectedError, ERROR_RESPONSE_WITH_UNEXPECTED_RESULT);
                    searchingResultsList.Add(response);
                });
            });

            return request.SearchResponseService.Merge(searchingResultsList.ToList());
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Searches transaction in the Post Office environment.
        /// </summary>
        /// <param name="login">The login to connect to the web service.</param>
        /// <param name="requestSettings">The request settings.</param>
        /// <param name="mode">The mode of the search.</param>
        /// <returns>The response result.</returns>
        public virtual SearchResponse SearchTransactions(PostOfficeLogin login, SearchingSettings requestSettings, SearchingModeEnum mode)
        {
            "Start searching transaction files".ToLog();
            "Login : {0}".ToLogWithSerialization(log4net.Core.Level.Debug, login);
            "RequestSettings : {0}".ToLogWithSerialization(log4net.Core.Level.Debug, requestSettings);
            $"Mode : {mode}".ToLog();
            $"Max count of records : {ConnectivitySettings.SearchSettings.MaxCountOfRecords}".ToLog();

            if (login == null)
            {
                "Login is null!".ToLog(log4net.Core.Level.Error);
                return new SearchResponse(ShafafiyaReplyCodeEnum.WrongParameter, ERROR_LOGIN_IS_NULL);
            }

            if (requestSettings == null)
            {
                "Searching settings is null!".ToLog(log4net.Core.Level.Error);
                return new SearchResponse(ShafafiyaReplyCodeEnum.NoSearchCriteriaFound, ERROR_REQUEST_SETTINGS_IS_NULL);
            }

            $"Set searching limit of records as {ConnectivitySettings.SearchSettings.MaxCountOfRecords}".ToLog();
            // Sets the limit on the caller's settings object, so later calls that share the same
            // settings see the changed limit too.
            requestSettings.SearchResponseService.Limit = ConnectivitySettings.SearchSettings.MaxCountOfRecords;

            switch (mode)
            {
                case SearchingModeEnum.Default:
                    return SearchInDefaultMode(login, requestSettings);
                case SearchingModeEnum.AllTransactionsFromDateRange:
                    return SearchAllTransaction(login, requestSettings);
                default:
                    // Any mode other than Default or AllTransactionsFromDateRange throws instead
                    // of returning an error response.
                    throw new SearchSettingsException($"Mode '{mode}' does not supported yet!");
            }
        }

        /// <summary>
        /// Searches transaction in the Post Office environment for each Login from the settings repository.
        /// </summary>
        /// <param name="logins">Postoffice logins.</param>
        /// <param name="requestSettings">The request settings.</param>
        /// <param name="mode">The mode how to search.</param>
        /// <returns>The response result.</returns>
        public virtual SearchResponse SearchTransactions(IList<PostOfficeLogin> logins, SearchingSettings requestSettings, SearchingModeEnum mode)
        {
            "Start searching transaction files for all logins from a settings repository".ToLog();
            "Logins : {0}".ToLogWithSerialization(log4net.Core.Level.Debug, logins);

            // Only the list is checked here; each login is null-checked later inside the
            // single-login overload.
            if (logins.IsNullOrEmpty())
            {
                "Logins list is empty!".ToLog(log4net.Core.Level.Error);
                return new SearchResponse(ShafafiyaReplyCodeEnum.NoSearchCriteriaFound, ERROR_LOGINS_LIST_IS_EMPTY);
            }

            var searchingResultsList = new ConcurrentBag<SearchResponse>();

            "Search transactions for each login from the list".ToLog();
            // Logins are searched in parallel with the same requestSettings instance. The limit
            // check only skips logins that have not started yet.
            Parallel.ForEach(logins, login =>
            {
                if (requestSettings.SearchResponseService.IsLimitOfMaxCountOfRecordsExceeded(searchingResultsList.ToList()))
                {
                    return;
                }

                // A single login's mode, including advanced splitting, runs inside this parallel
                // loop, so parallel loops can end up nested.
                var result = SearchTransactions(login, requestSettings, mode);
                searchingResultsList.Add(result);
                $"Result for {login.Name} has been returned".ToLog();
            });

            // The order of results in the bag is not defined, so Merge must not rely on the order
            // of logins.
            var finalResult = requestSettings.SearchResponseService.Merge(searchingResultsList.ToList());
            return finalResult;
        }

        /// <summary>
        /// Searches transaction in the Post Office environment asynchronously.
        /// </summary>
        /// <param name="login">The login to connect to the web service.</param>
        /// <param name="requestSettings">The request settings.</param>
        /// <param name="mode">The mode of the search.</param>
        /// <returns>The response result.</returns>
        public virtual Task<SearchResponse> SearchTransactionsAsync(PostOfficeLogin login, SearchingSettings requestSettings, SearchingModeEnum mode)
        {
            return InvokeRequestAsync(() => SearchTransactions(login, requestSettings, mode));
        }

        /// <summary>
        /// Searches transaction in the Post Office environment for each Login from the settings repository asynchronously.
        /// </summary>
        /// <param name="logins">Postoffice logins.</param>
        /// <param name="requestSettings">The request settings.</param>
        /// <param name="mode">The mode how to search.</param>
        /// <returns>The response result.</returns>
        public virtual Task<SearchResponse> SearchTransactionsAsync(IList<PostOfficeLogin> logins, SearchingSettings requestSettings, SearchingModeEnum mode = SearchingModeEnum.Default)
        {
            return InvokeRequestAsync(() => SearchTransactions(logins, requestSettings, mode));
        }

        /// <summary>
        /// Uploads a transaction file.
        /// </summary>
        /// <param name="login">The login to connect to the web service.</param>
        /// <param name="requestSettings">The request settings.</param>
        /// <returns>The response result.</returns>
        public virtual UploadResponse UploadTransaction(PostOfficeLogin login, UploadingSettings requestSettings)
        {
            "Start transaction file uploading".ToLog();
            "Login : {0}".ToLogWithSerialization(log4net.Core.Level.Debug, login);
            "RequestSettings : {0}".ToLogWithSerialization(log4net.Core.Level.Debug, requestSettings);

            if (login == null)
            {
                "Login is null!".ToLog(log4net.Core.Level.Error);
                return new UploadResponse(ShafafiyaReplyCodeEnum.WrongParameter, ERROR_LOGIN_IS_NULL);
            }

            if (requestSettings == null)
            {
                "Upload settings is null!".ToLog(log4net.Core.Level.Error);
                return new UploadResponse(ShafafiyaReplyCodeEnum.WrongParameter, ERROR_REQUEST_SETTINGS_IS_NULL);
            }

            "Make an upload request to Web Service...".ToLog();

            try
            {
                "Get web service instance to communicate with the source of information.".ToLog();
                var response = InitializeWebService(login).UploadTransaction(requestSettings);
                return response ?? new UploadResponse(ShafafiyaReplyCodeEnum.UnexpectedError, ERROR_RESPONSE_WITH_UNEXPECTED_RESULT);
            }
            catch (ExpectedPostOfficeTypeException e)
            {
                $"Caught an exception while creating a new instance of a web service: \n {e}".ToLog(log4net.Core.Level.Error);
                return new UploadResponse(ShafafiyaReplyCodeEnum.WrongParameter, "Login Post Office Type is not related to expected PostOffice environment.");
            }
        }

        /// <summary>
        /// Uploads a transaction file asynchronously.
        /// </summary>
        /// <param name="login">The login to connect to the web service.</param>
        /// <param name="requestSettings">The request settings.</param>
        /// <returns>The response result.</returns>
        public virtual Task<UploadResponse> UploadTransactionAsync(PostOfficeLogin login, UploadingSettings requestSettings)
        {
            return InvokeRequestAsync(() => UploadTransaction(login, requestSettings));
        }

        /// <summary>
        /// Downloads a transaction file.
        /// </summary>
        /// <param name="login">The login to connect to the web service.</param>
        /// <param name="fileId">The file Id to be downloaded.</param>
        /// <param name="doUpdateStatus">Whether status should be updated from New to Downloaded.</param>
        /// <returns>The response result.</returns>
        public virtual DownloadResponse DownloadTransactionFile(PostOfficeLogin login, string fileId, bool doUpdateStatus = false)
        {
            "Start transaction file downloading ...".ToLog();
            "Login : {0}".ToLogWithSerialization(log4net.Core.Level.Debug, login);
            $"FileId : {fileId}".ToLog();
            $"DoUpdateStatus : {doUpdateStatus}".ToLog();

            if (login == null)
            {
                "Login is null!".ToLog(log4net.Core.Level.Error);
                return new DownloadResponse(ShafafiyaReplyCodeEnum.WrongParameter, ERROR_LOGIN_IS_NULL);
            }

            // Whitespace-only ids are rejected as FileNotFound before any web service call is
            // made.
            if (string.IsNullOrWhiteSpace(fileId))
            {
                $"{ERROR_FILE_ID_IS_EMPTY}".ToLog(log4net.Core.Level.Warn);
                return new DownloadResponse(ShafafiyaReplyCodeEnum.FileNotFound, ERROR_FILE_ID_IS_EMPTY);
            }

            "Make a download transaction request to Web Service...".ToLog();

            DownloadResponse response;

            try
            {
                "Calling web service to download file".ToLog();
                response = InitializeWebService(login).DownloadTransactionFile(fileId);
            }
            catch (ExpectedPostOfficeTypeException e)
            {
                $"Caught an exception while creating a new instance of a web service: \n {e}".ToLog(log4net.Core.Level.Error);
                return new DownloadResponse(ShafafiyaReplyCodeEnum.WrongParameter, "Login Post Office Type is not related to expected PostOffice environment.");
            }

            response = response ?? new DownloadResponse(ShafafiyaReplyCodeEnum.UnexpectedError, ERROR_RESPONSE_WITH_UNEXPECTED_RESULT);

            // The status is updated only after a successful download. The result of that update is
            // ignored, so a failure to mark the file never changes the download response.
            if (doUpdateStatus && response.IsSuccess)
            {
                "Update status of transaction file as downloaded".ToLog();
                // Uses the id returned in the downloaded file, not the fileId argument.
                SetTransactionDownloaded(login, response.File.Id);
            }

            "Downloaded file : {0}".ToLogWithSerialization(log4net.Core.Level.Debug, response.File);

            return response;
        }

        /// <summary>
        /// Downloads a transaction file asynchronously.
        /// </summary>
        /// <param name="login">The login to connect to the web service.</param>
        /// <param name="fileId">The file Id to be downloaded.</param>
        /// <param name="doUpdateStatus">Whether status should be updated from New to Downloaded.</param>
        /// <returns>The response result.</returns>
        public virtual Task<DownloadResponse> DownloadTransactionFileAsync(PostOfficeLogin login, string fileId, bool doUpdateStatus = false)
        {
            return InvokeRequestAsync(() => DownloadTransactionFile(login, fileId, doUpdateStatus));
        }

        /// <summary>
        /// Downloads one or multiple transaction files. Runs in parallel mode if it is possible.
        /// </summary>
        /// <param name="login">The login to connect to the web service.</param>
        /// <param name="fileIdList">The file Id to be downloaded.</param>
        /// <param name="doUpdateStatus">Whether status should be updated from New to Processed.</param>
        /// <returns>The response result.</returns>
        public virtual IList<DownloadResponse> DownloadTransactionFiles(PostOfficeLogin login, IList<string> fileIdList, bool doUpdateStatus = false)
        {
            "Start transaction file downloading".ToLog();
            "Login : {0}".ToLogWithSerialization(log4net.Core.Level.Debug, login);
            $"FileId list : {fileIdList}".ToLog();
            $"DoUpdateStatus : {doUpdateStatus}".ToLog();

            // An empty or null list returns an empty result before the login is checked, so a null
            // login with no ids gives no error.
            if (fileIdList.IsNullOrEmpty())
            {
                "FileId list is empty".ToLog(log4net.Core.Level.Warn);
                return new List<DownloadResponse>();
            }

            if (login == null)
            {
                "Login is null".ToLog(log4net.Core.Level.Error);
                return new List<DownloadResponse> { new DownloadResponse(ShafafiyaReplyCodeEnum.WrongParameter, ERROR_LOGIN_IS_NULL) };
            }

            "Run downloading in parallel mode".ToLog();
            var downloadResults = new ConcurrentBag<DownloadResponse>();

            // Parallelism is capped by settings. The order of results does not follow fileIdList.
            Parallel.ForEach(fileIdList, new ParallelOptions { MaxDegreeOfParallelism = ConnectivitySettings.CountOfParallelThreads }, fileId =>
            {
                var result = DownloadTransactionFile(login, fileId, doUpdateStatus);
                downloadResults.Add(result);
                $"FileId = {fileId} is downloaded.".ToLog();
            });

            return downloadResults.ToList();
        }

        /// <summary>
        /// Downloads a transaction file or multiple transaction files asynchronously.
        /// </summary>
        /// <param name="login">The login to connect to the web service.</param>
        /// <param name="fileIdList">The file Id to be downloaded.</param>
        /// <param name="doUpdateStatus">Whether status should be updated from New to Downloaded.</param>
        /// <returns>The response result.</returns>
        public virtual Task<IList<DownloadResponse>> DownloadTransactionFilesAsync(PostOfficeLogin login, IList<string> fileIdList, bool doUpdateStatus = false)
        {
            return InvokeRequestAsync(() => DownloadTransactionFiles(login, fileIdList, doUpdateStatus));
        }

        /// <summary>
        /// Changes status of the transaction file to Downloaded.
        /// </summary>
        /// <param name="login">The login to connect to the web service.</param>
        /// <param name="fileId">The file Id to be downloaded.</param>
        /// <returns>The response result.</returns>
        public virtual BaseResponse SetTransactionDownloaded(PostOfficeLogin login, string fileId)
        {
            "Start setting status as downloaded".ToLog();
            "Login : {0}".ToLogWithSerialization(log4net.Core.Level.Debug, login);
            $"FileId : {fileId}".ToLog();

            if (login == null)
            {
                "Login is null!".ToLog(log4net.Core.Level.Error);
                return new BaseResponse(ShafafiyaReplyCodeEnum.WrongParameter, ERROR_LOGIN_IS_NULL);
            }

            if (string.IsNullOrWhiteSpace(fileId))
            {
                $"{ERROR_FILE_ID_IS_EMPTY}".ToLog(log4net.Core.Level.Error);
                return new BaseResponse(ShafafiyaReplyCodeEnum.FileNotFound, ERROR_FILE_ID_IS_EMPTY);
            }

            "Make a set as downloaded request to Web Service...".ToLog();

            BaseResponse response;

            try
            {
                "WebService method to set status as downloaded is executing".ToLog();
                response = InitializeWebService(login).SetTransactionDownloaded(fileId);
            }
            catch (ExpectedPostOfficeTypeException e)
            {
                $"Caught an exception while creating a new instance of a web service: \n {e}".ToLog(log4net.Core.Level.Error);
                // This returns a DownloadResponse, which callers receive typed as BaseResponse.
                return new DownloadResponse(ShafafiyaReplyCodeEnum.WrongParameter, "Login Post Office Type is not related to expected PostOffice environment.");
            }

            response = response ?? new BaseResponse(ShafafiyaReplyCodeEnum.UnexpectedError, ERROR_RESPONSE_WITH_UNEXPECTED_RESULT);

            var isObtatia = PostOfficeEnvironment.IsObtatiaEnvironment(login.PostOfficeType);
            // In OBTATIA environments FileNotFound is reported as Success, so marking a file as
            // downloaded can be treated as idempotent.
            if (isObtatia && response.ResponseCode == ShafafiyaReplyCodeEnum.FileNotFound)
            {
                ("WebService method to set status as downloaded failed to execute, but the response of the method was changed to Success. " +
                 $"Error message: {response.ErrorMessage}. Error Code: {response.ResponseCode}").ToLog(log4net.Core.Level.Warn);

                response = new BaseResponse(ShafafiyaReplyCodeEnum.Success, null);
            }

            return response;
        }

        /// <summary>
        /// Changes status of the transaction file to Downloaded asynchronously.
        /// </summary>
        /// <param name="login">The login to connect to the web service.</param>
        /// <param name="fileId">The file Id to be downloaded.</param>
        /// <returns>The response result.</returns>
        public virtual Task<BaseResponse> SetTransactionDownloadedAsync(PostOfficeLogin login, string fileId)
        {
            return InvokeRequestAsync(() => SetTransactionDownloaded(login, fileId));
        }

        #endregion
    }
}
