/*
 * The statuses a claim can be in, as fixed integer codes.
 */
namespace Galvelin.Connect
{
    /// <summary>
    /// Claim status. None also stands for "any status" in searches (All).
    /// </summary>
    public enum StatusEnum
    {
        /// <summary>
        /// Zero is the default of an unset StatusEnum field, so such a field reads as both None and
        /// All.
        /// </summary>
        None = 0,
        All = None,
        /// <summary>
        /// The codes run from 1 to 22 without gaps, and no name other than All shares a value.
        /// </summary>
        Claimed = 1,
        Remitted = 2,
        Deleted = 3,
        RejectedByPayer = 4,
        RejectionAccepted = 5,
        PartlyPaidByPayer = 6,
        PartlyPaymentAccepted = 7,
        ReadyForResubmission = 8,
        ResubmittedToPayer = 9,
        UnRemitted = 10,
        RepliedByPayer = 11,
        SubmittedToPayer = 12,
        PaidByPayer = 13,
        Drafted = 14,
        ReadyForSubmission = 15,
        SubmissionFailed = 16,
        Accepted = 17,
        Pending = 18,
        Rejected = 19,
        ReadyForGeneration = 20,
        ContainsFailedValidation = 21,
        PendingValidation = 22
    }
}
