using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Connectivity.Core.Entities
{
    /// <summary>
    /// Class that represents a Download API respond
    /// </summary>
    public class DownloadResponse : BaseResponse
    {
        /// <summary>
        /// Downloaded file content
        /// </summary>
        public DownloadFileMetaData File { get; }

        /// <summary>
        /// Initializes a new <see cref="DownloadResponse"/> Only used when unable to download file.
        /// </summary>
        /// <param name="responseCode">Represents the operation reply</param>
        /// <param name="errorMessage">Error message describing the ErrorCode</param>
        public DownloadResponse(ShafafiyaReplyCodeEnum responseCode, string errorMessage) : base(responseCode, errorMessage)
        {
            // When a download fails, File is null; read it only after checking IsSuccess.
            File = null;
        }

        /// <summary>
        /// Initializes a new <see cref="DownloadResponse"/>.
        /// </summary>
        /// <param name="responseCode">Represents the operation reply</param>
        /// <param name="file">File content and metadata</param>
        /// <param name="errorMessage">Error message describing the ErrorCode</param>
        public DownloadResponse(ShafafiyaReplyCodeEnum responseCode, DownloadFileMetaData file, string errorMessage = null) : base(responseCode, errorMessage)
        {
            File = file;
        }
    }
}
