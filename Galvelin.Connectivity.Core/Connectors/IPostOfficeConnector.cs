using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents the BasePostOfficeConnector post office connectivity.
    /// </summary>
    public interface IPostOfficeConnector : IConnector
    {
        /// <summary>
        /// Searches a transaction ids based on searching parameters.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="requestSettings">A parameters which should be used when request the web service.</param>
        /// <param name="mode"><see cref="SearchingModeEnum" />.</param>
        /// <returns>Instance of the <see cref="SearchResponse" /> object.</returns>
        SearchResponse SearchTransactions(PostOfficeLogin login, SearchingSettings requestSettings, SearchingModeEnum mode = SearchingModeEnum.Default);

        /// <summary>
        /// Searches a transaction ids in OBTATIA/DOH PostOffice based on searching parameters for multiple logins.
        /// </summary>
        /// <param name="logins">A collection of <see cref="PostOfficeLogin" /> objects containing information to login to the PostOffice.</param>
        /// <param name="requestSettings">A parameters which should be used when request the web service.</param>
        /// <param name="mode"><see cref="SearchingModeEnum" />.</param>
        /// <returns>Instance of the <see cref="SearchResponse" /> object.</returns>
        SearchResponse SearchTransactions(IList<PostOfficeLogin> logins, SearchingSettings requestSettings, SearchingModeEnum mode = SearchingModeEnum.Default);

        /// <summary>
        /// Asynchronously searches a transaction ids based on searching parameters.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="requestSettings">A parameters which should be used when request the web service.</param>
        /// <param name="mode"><see cref="SearchingModeEnum" />.</param>
        /// <returns>Instance of the <see cref="Task{SearchResponse}" /> object.</returns>
        Task<SearchResponse> SearchTransactionsAsync(PostOfficeLogin login, SearchingSettings requestSettings, SearchingModeEnum mode = SearchingModeEnum.Default);

        /// <summary>
        /// Asynchronously searches a transaction ids in OBTATIA/DOH PostOffice based on searching parameters for multiple logins.
        /// </summary>
        /// <param name="logins">A collection of <see cref="PostOfficeLogin" /> objects containing information to login to the PostOffice.</param>
        /// <param name="requestSettings">A parameters which should be used when request the web service.</param>
        /// <param name="mode"><see cref="SearchingModeEnum" />.</param>
        /// <returns>Instance of the <see cref="SearchResponse" /> object.</returns>
        Task<SearchResponse> SearchTransactionsAsync(IList<PostOfficeLogin> logins, SearchingSettings requestSettings, SearchingModeEnum mode = SearchingModeEnum.Default);

        /// <summary>
        /// Downloads a file transaction from the BasePostOfficeConnector PostOffice.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="fileId">A identifier of the transaction file which should be downloaded.</param>
        /// <param name="doUpdateStatus">Indicates to mark downloaded file as a downloaded file & to remove the transaction from database.</param>
        /// <returns>Instance of the <see cref="DownloadResponse" /> object.</returns>
        DownloadResponse DownloadTransactionFile(PostOfficeLogin login, string fileId, bool doUpdateStatus = false);

        /// <summary>
        /// Downloads a files transaction from the BasePostOfficeConnector PostOffice.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="fileIdList">A identifier list of the transaction file which should be downloaded.</param>
        /// <param name="doUpdateStatus">Indicates to mark downloaded file as a downloaded file & to remove the transaction from database.</param>
        /// <returns>Instance of the <see cref="DownloadResponse" /> object.</returns>
        IList<DownloadResponse> DownloadTransactionFiles(PostOfficeLogin login, IList<string> fileIdList, bool doUpdateStatus = false);

        /// <summary>
        /// Asynchronously downloads a file transaction from the BasePostOfficeConnector PostOffice.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="fileId">A identifier of the transaction file which should be downloaded.</param>
        /// <param name="doUpdateStatus">Indicates to mark downloaded file as a downloaded file & to remove the transaction from database.</param>
        /// <returns>Instance of the <see cref="DownloadResponse" /> object.</returns>
        Task<DownloadResponse> DownloadTransactionFileAsync(PostOfficeLogin login, string fileId, bool doUpdateStatus = false);

        /// <summary>
        /// Asynchronously downloads a files transaction from the BasePostOfficeConnector PostOffice.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="fileIdList">A identifier list of the transaction file which should be downloaded.</param>
        /// <param name="doUpdateStatus">Indicates to mark downloaded file as a downloaded file & to remove the transaction from database.</param>
        /// <returns>Instance of the <see cref="DownloadResponse" /> object.</returns>
        Task<IList<DownloadResponse>> DownloadTransactionFilesAsync(PostOfficeLogin login, IList<string> fileIdList,
            bool doUpdateStatus = false);

        /// <summary>
        /// Uploads the BasePostOfficeConnector transaction file on the BasePostOfficeConnector PostOffice.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="requestSettings">A parameters which should be used when request the web service.</param>
        /// <returns>Instance of the <see cref="UploadResponse" /> object.</returns>
        UploadResponse UploadTransaction(PostOfficeLogin login, UploadingSettings requestSettings);

        /// <summary>
        /// Asynchronously uploads the BasePostOfficeConnector transaction file on the BasePostOfficeConnector PostOffice.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="requestSettings">A parameters which should be used when request the web service.</param>
        /// <returns>Instance of the <see cref="UploadResponse" /> object.</returns>
        Task<UploadResponse> UploadTransactionAsync(PostOfficeLogin login, UploadingSettings requestSettings);

        /// <summary>
        /// Indicates to mark downloaded file as a downloaded file & to remove the transaction from database.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="fileId">A identifier of the transaction file to mark as downloaded.</param>
        /// <returns>Instance of the <see cref="BaseResponse" /> object.</returns>
        BaseResponse SetTransactionDownloaded(PostOfficeLogin login, string fileId);

        /// <summary>
        /// Asynchronously indicates to mark downloaded file as a downloaded file & to remove the transaction from database.
        /// </summary>
        /// <param name="login">A <see cref="PostOfficeLogin" /> object containing information to login to the PostOffice.</param>
        /// <param name="fileId">A identifier of the transaction file to mark as downloaded.</param>
        /// <returns>Instance of the <see cref="BaseResponse" /> object.</returns>
        Task<BaseResponse> SetTransactionDownloadedAsync(PostOfficeLogin login, string fileId);
    }
}
