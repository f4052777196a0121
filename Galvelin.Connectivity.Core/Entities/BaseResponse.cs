namespace Galvelin.Connectivity.Core.Entities
{
    /// <summary>
    /// Class that represents an API respond
    /// </summary>
    public class BaseResponse
    {
        /// <summary>
        /// Represents a api operation status code
        /// </summary>
        public readonly ShafafiyaReplyCodeEnum ResponseCode;
        /// <summary>
        /// True if ReplyCode is (<see cref="ShafafiyaReplyCodeEnum.Success"/> or <see cref="ShafafiyaReplyCodeEnum.SuccessWithWarning"/>) False otherwise
        /// </summary>
        public bool IsSuccess => ResponseCode == ShafafiyaReplyCodeEnum.Success || ResponseCode == ShafafiyaReplyCodeEnum.SuccessWithWarning;
        /// <summary>
        /// Error message describing the ErrorCode. does not returns null if ReplyCode is one of many error codes.
        /// Available error codes are [ObtatiaMembersUploadError, LowBalanceError], [DownloadError] [InvalidFileIdError, RemoteAddressDisabledForUserError, GeneralError]
        /// </summary>
        public readonly string ErrorMessage;

        /// <summary>
        /// Initializes a new <see cref="BaseResponse"/>.
        /// </summary>
        /// <param name="responseCode">Represents the operation reply</param>
        /// <param name="errorMessage">Error message describing the ErrorCode</param>
        public BaseResponse(ShafafiyaReplyCodeEnum responseCode, string errorMessage = null)
        {
            // Both fields are readonly, so a response cannot change after construction; Success
            // and SuccessWithWarning both count as success.
            ResponseCode = responseCode;
            ErrorMessage = errorMessage;
        }
    }
}
