using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Entities;

namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// Represents the web service of a post office.
    /// </summary>
    public interface IPostOfficeWebService : IAuthWebService<PostOfficeLogin>
    {
        /// <summary>
        /// Gets the count of records the web service returns for one search at most.
        /// </summary>
        int ExpectedSearchLimit { get; }

        /// <summary>
        /// Searches transaction files.
        /// </summary>
        SearchResponse SearchTransactions(SearchingSettings requestSettings);

        /// <summary>
        /// Uploads a transaction file.
        /// </summary>
        UploadResponse UploadTransaction(UploadingSettings requestSettings);

        /// <summary>
        /// Downloads a transaction file.
        /// </summary>
        DownloadResponse DownloadTransactionFile(string fileId);

        /// <summary>
        /// Marks a transaction file as downloaded.
        /// </summary>
        BaseResponse SetTransactionDownloaded(string fileId);

        /// <summary>
        /// Adds a DRG to an e-claim file.
        /// </summary>
        AddDrgResponse AddDrgToEClaim(AddDrgRequest requestSettings);
    }
}
