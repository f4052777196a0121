/*
 * Maps StatusEnum values to display text, in that direction only. Several texts differ from their
 * member names: for example, Drafted gives "Draft" and PartlyPaymentAccepted gives "Part Payment
 * Accepted".
 */
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services
{
    public static class StatusEnumExtensions
    {
        #region Public Members
        public static string ToStatusAsString(this StatusEnum status)
        {
            switch (status)
            {
                case StatusEnum.Claimed:
                    return "Claimed";
                case StatusEnum.Remitted:
                    return "Remitted";
                case StatusEnum.Deleted:
                    return "Deleted";
                case StatusEnum.RejectedByPayer:
                    return "Rejected by Payer";
                case StatusEnum.RejectionAccepted:
                    return "Rejection Accepted";
                case StatusEnum.PartlyPaidByPayer:
                    return "Partly Paid by Payer";
                case StatusEnum.PartlyPaymentAccepted:
                    return "Part Payment Accepted";
                case StatusEnum.ReadyForResubmission:
                    return "Ready for Resubmission";
                case StatusEnum.ResubmittedToPayer:
                    return "Resubmitted to Payer";
                case StatusEnum.UnRemitted:
                    return "Unremitted";
                case StatusEnum.RepliedByPayer:
                    return "Replied by Payer";
                case StatusEnum.SubmittedToPayer:
                    return "Submitted to Payer";
                case StatusEnum.PaidByPayer:
                    return "Paid by Payer";
                case StatusEnum.Drafted:
                    return "Draft";
                case StatusEnum.ReadyForSubmission:
                    return "Ready for Submission";
                case StatusEnum.SubmissionFailed:
                    return "Submission Failed";
                // Any value without a case, including a number cast to StatusEnum that names no
                // member, gives "N/A" rather than null. This means the method always returns text.
                default:
                    return "N/A";
            }
        }
        #endregion
    }
}
