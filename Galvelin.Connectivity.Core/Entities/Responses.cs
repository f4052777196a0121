namespace Galvelin.Connectivity.Core.Entities
{
    using System.Collections.Generic;

    using Galvelin.Connect.Transactions;
    using Galvelin.Connectivity.Common.Entities;

    /// <summary>
    /// An upload outcome. Each constructor sets only the members it takes, so ErrorReport or
    /// TransactionId stays null when the chosen overload does not take it.
    /// </summary>
    public class UploadResponse : BaseResponse
    {
        /// <summary>
        /// The error report to be downloaded in case of invalid transaction.
        /// The report is a zip fault that contains .xml faults and .pdf version of the fault in Arabic.
        /// </summary>
        public readonly byte[] ErrorReport;

        /// <summary>
        /// Unique ID of the transaction as returned from Post Office.
        /// In case of partially or totally failed upload, value will be empty string.
        /// </summary>
        public readonly string TransactionId;

        /// <summary>
        /// Creates new instance of <see cref="UploadResponse"/> when only error resulted.
        /// </summary>
        /// <param name="responseCode">Reply code retrieved from the source of information.</param>
        /// <param name="errorMessage">Error details in case of failure.</param>
        public UploadResponse(ShafafiyaReplyCodeEnum responseCode, string errorMessage)
            : base(responseCode, errorMessage)
        {
            // Explicit null marks that an error-only response carries no report; TransactionId is
            // also left null here, not the empty string.
            this.ErrorReport = null;
        }

        /// <summary>
        /// Creates new instance of <see cref="UploadResponse"/>.
        /// </summary>
        /// <param name="responseCode">Reply code retrieved from the source of information.</param>
        /// <param name="errorReport"> The error report to be downloaded in case of invalid transaction.
        /// The report is a zip fault that contains .xml faults and .pdf version of the fault in Arabic.</param>
        /// <param name="errorMessage">Optional error details in case of failure.</param>
        public UploadResponse(ShafafiyaReplyCodeEnum responseCode, byte[] errorReport, string errorMessage = null)
            : base(responseCode, errorMessage)
        {
            // The array is stored as given, so callers holding the same array see later changes to
            // it.
            this.ErrorReport = errorReport;
        }

        /// <summary>
        /// Creates new instance of <see cref="UploadResponse"/>.
        /// </summary>
        /// <param name="responseCode">Reply code retrieved from the source of information.</param>
        /// <param name="transactionId"> Unique ID of the transaction as returned from Post Office.
        /// In case of partially or totally failed upload, value will be empty string.</param>
        /// <param name="errorMessage">Error details in case of failure.</param>
        public UploadResponse(ShafafiyaReplyCodeEnum responseCode, string transactionId, string errorMessage)
            : base(responseCode, errorMessage)
        {
            // The string overload takes the transaction id; the errorMessage must be passed, or a
            // call with a string and a byte array binds to another overload.
            this.TransactionId = transactionId;
        }

        /// <summary>
        /// Creates new instance of <see cref="UploadResponse"/>.
        /// </summary>
        /// <param name="responseCode">Reply code retrieved from the source of information.</param>
        /// <param name="transactionId">Unique ID of the transaction as returned from Post Office.
        /// In case of partially or totally failed upload, value will be empty string.</param>
        /// <param name="errorReport">The error report to be downloaded in case of invalid transaction.
        /// The report is a zip fault that contains .xml faults and .pdf version of the fault in Arabic.</param>
        /// <param name="errorMessage">Optional error details in case of failure.</param>
        public UploadResponse(ShafafiyaReplyCodeEnum responseCode, string transactionId, byte[] errorReport, string errorMessage = null)
            : base(responseCode, errorMessage)
        {
            // Both values are kept as passed; either may be null.
            this.ErrorReport = errorReport;
            this.TransactionId = transactionId;
        }
    }

    /// <summary>
    /// Result of splitting a transaction into valid and failed parts; FailedResponses is keyed by a
    /// string and may be null, since nothing here sets it.
    /// </summary>
    public class SplitTransactionResponse
    {
        public PostOfficeTransaction OriginalTransaction { get; set; }

        public PostOfficeTransaction ValidTransaction { get; set; }

        public PostOfficeTransaction FailedTransaction { get; set; }

        public IDictionary<string, UploadResponse> FailedResponses { get; set; }
    }

    /// <summary>
    /// Search result whose file list is never null, so callers can enumerate it without a check.
    /// </summary>
    public class SearchResponse : BaseResponse
    {
        /// <summary>
        /// The collection of files found in the Post Office.
        /// </summary>
        public IList<SearchFileMetaData> FoundedFiles { get; }

        /// <summary>
        /// Creates new instance of <see cref="SearchResponse"/> when only error resulted.
        /// </summary>
        /// <param name="responseCode">Reply code retrieved from the source of information.</param>
        /// <param name="errorMessage">Error details in case of failure.</param>
        public SearchResponse(ShafafiyaReplyCodeEnum responseCode, string errorMessage)
            : base(responseCode, errorMessage)
        {
            // An error-only response still exposes an empty list rather than null.
            this.FoundedFiles = new List<SearchFileMetaData>();
        }

        /// <summary>
        /// Creates new instance of <see cref="SearchResponse"/>. 
        /// </summary>
        /// <param name="responseCode">Reply code retrieved from the source of information.</param>
        /// <param name="files">Files found in the Post Office.</param>
        /// <param name="errorMessage">Optional error details in case of failure.</param>
        public SearchResponse(
            ShafafiyaReplyCodeEnum responseCode, 
            IList<SearchFileMetaData> files,
            string errorMessage = null)
            : base(responseCode, errorMessage)
        {
            // A null list from the service becomes an empty list.
            this.FoundedFiles = files ?? new List<SearchFileMetaData>();
        }
    }
}
