namespace Galvelin.Connectivity.Core.Entities
{
    /// <summary>
    /// Holds information about the upload operation.
    /// </summary>
    public class ObtatiaMembersUploadResponse : BaseResponse
    {
        /// <summary>
        /// The error report in case of errors found in the uploaded file.
        /// </summary>
        public readonly byte[] ErrorReport;
        /// <summary>
        /// Uploaded file's unique identifier .
        /// </summary>
        public readonly string FileId;

        /// <summary>
        /// Initializes a new <see cref="ObtatiaMembersUploadResponse"/>, Used only in case of un expected error.
        /// </summary>
        /// <param name="responseCode">Represents the operation reply</param>
        /// <param name="errorMessage">error description</param>
        public ObtatiaMembersUploadResponse(ShafafiyaReplyCodeEnum responseCode, string errorMessage) : base(responseCode, errorMessage)
        {
            // The error-only constructor leaves both ErrorReport and FileId null.
            ErrorReport = null;
        }

        /// <summary>
        /// Initializes a new <see cref="ObtatiaMembersUploadResponse"/>,
        /// </summary>
        /// <param name="responseCode">Represents the operation reply</param>
        /// <param name="fileId">Uploaded file's unique identifier</param>
        /// <param name="errorReport">Error report</param>
        /// <param name="errorMessage">Error message describing the errorCode</param>
        public ObtatiaMembersUploadResponse(ShafafiyaReplyCodeEnum responseCode, string fileId, byte[] errorReport, string errorMessage = null) : base(responseCode, errorMessage)
        {
            // A report can be set even on success, so check ErrorReport as well as IsSuccess.
            ErrorReport = errorReport;
            FileId = fileId;
        }
    }
}
