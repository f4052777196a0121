using System.Linq;

namespace Galvelin.Connectivity.Core
{
    /// <summary>
    /// Represents the list of possible responses codes from web service.
    /// </summary>
    public enum ShafafiyaReplyCodeEnum
    {
        /// <summary>
        /// Success.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Success with warning.
        /// </summary>
        SuccessWithWarning = 1,

        /// <summary>
        /// No Prior Authorization Available.
        /// </summary>
        NoPriorAuthorizationAvailable = 2,

        /// <summary>
        /// Member HA have no approved trade drugs.
        /// </summary>
        MemberHaNoApprovedTradeDrugs = 3,

        /// <summary>
        /// Grouping using Default gender / Age.
        /// </summary>
        DrgGroupingDoneWithDefaultGenterAndAge = 4,

        /// <summary>
        /// Login failed.
        /// </summary>
        LoginFailed = -1,

        /// <summary>
        /// Validation Errors.
        /// </summary>
        ValidationErrors = -2,

        /// <summary>
        /// Wrong parameter.
        /// </summary>
        WrongParameter = -3,

        /// <summary>
        /// Unexpected error.
        /// </summary>
        UnexpectedError = -4,

        /// <summary>
        /// Too long period of time.
        /// </summary>
        TooLongDatePeriod = -5,

        /// <summary>
        /// File Not Found.
        /// </summary>
        FileNotFound = -6,

        /// <summary>
        /// Transaction not supported.
        /// </summary>
        TransactionNotSupported = -7,

        /// <summary>
        /// DRG Grouper is busy.
        /// </summary>
        DrgGrouperBusy = -8,

        /// <summary>
        /// DRG Grouper error.
        /// </summary>
        DrgGrouperError = -9,

        /// <summary>
        /// No search criteria found.
        /// </summary>
        NoSearchCriteriaFound = -10,

        /// <summary>
        /// Unexpected failure (when the service is crashed).
        /// </summary>
        UnexpectedFailure = -100
    }
}
