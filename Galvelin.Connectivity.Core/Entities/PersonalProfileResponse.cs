namespace Galvelin.Connectivity.Core.Entities
{
    /// <summary>
    /// Holds information about the Personal Profile operation.
    /// </summary>
    public class PersonalProfileResponse : BaseResponse
    {
        /// <summary>
        /// The requested profile.
        /// </summary>
        public PersonalProfile PersonalProfile { get; }
        /// <summary>
        /// Initializes a new <see cref="PersonalProfileResponse"/>, Used only in case of un expected error.
        /// </summary>
        /// <param name="responseCode">Represents the operation reply</param>
        /// <param name="errorMessage">error description</param>
        public PersonalProfileResponse(ShafafiyaReplyCodeEnum responseCode, string errorMessage) : base(responseCode, errorMessage)
        {
            // The error-only constructor leaves PersonalProfile null.
            PersonalProfile = null;
        }
        /// <summary>
        /// Initializes a new <see cref="PersonalProfileResponse"/>,
        /// </summary>
        /// <param name="responseCode">Represents the operation reply</param>
        /// <param name="profile">requested profile.</param>
        /// <param name="errorMessage">Error message describing the errorCode</param>
        public PersonalProfileResponse(ShafafiyaReplyCodeEnum responseCode, PersonalProfile profile, string errorMessage = null) : base(responseCode, errorMessage)
        {
            // A profile may come with a warning code, so IsSuccess can be true while ErrorMessage
            // is set.
            PersonalProfile = profile;
        }
    }
}
