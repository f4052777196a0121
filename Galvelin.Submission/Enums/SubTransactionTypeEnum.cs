/*
 * Values start at 1, so a default-initialized variable holds 0, which matches no named member, not
 * even None.
 */
namespace Galvelin.Submission.Enums
{
    public enum SubTransactionTypeEnum
    {
        None = 1,
        DohClaimSubmission = 2,
        DohPersonRegister = 3,
        DohRemittanceAdvice = 4,
        DohClaimSubmissionPrirotia = 5,
        ObtatiaClaimSubmission = 6,
        ObtatiaRemittanceAdvice = 7,
        ObtatiaMemberRegister = 8,
        KsaEncounterSubmission = 9
    }
}
