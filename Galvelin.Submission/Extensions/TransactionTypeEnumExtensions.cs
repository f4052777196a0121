/*
 * Maps each sub transaction type to a transaction type name that is shared across organizations,
 * so several organization-specific kinds resolve to the same string.
 */
using Galvelin.Submission.Enums;

namespace Galvelin.Submission.Extensions
{
    public static class TransactionTypeEnumExtensions
    {
        /// <summary>
        /// One name per kind of transaction. DOH, DOH PRIROTIA and OBTATIA claim submissions all map to the
        /// same string.
        /// </summary>
        private const string ClaimSubmission = "Claim.Submission";
        private const string RemittanceAdvice = "Remittance.Advice";
        private const string PersonRegister = "Person.Register";
        private const string MemberRegister = "Member.Register";
        private const string EncounterSubmission = "Encounter.Submission";

        /// <summary>
        /// Remittance advice also collapses across organizations: the DOH and OBTATIA variants both
        /// return "Remittance.Advice". Person and member registers keep distinct names.
        /// </summary>
        public static string ToTransactionTypeAsString(this SubTransactionTypeEnum subTransactionType)
        {
            switch (subTransactionType)
            {
                case SubTransactionTypeEnum.DohClaimSubmission:
                    return ClaimSubmission;

                case SubTransactionTypeEnum.DohRemittanceAdvice:
                    return RemittanceAdvice;

                case SubTransactionTypeEnum.DohPersonRegister:
                    return PersonRegister;

                case SubTransactionTypeEnum.DohClaimSubmissionPrirotia:
                    return ClaimSubmission;

                case SubTransactionTypeEnum.ObtatiaClaimSubmission:
                    return ClaimSubmission;

                case SubTransactionTypeEnum.ObtatiaRemittanceAdvice:
                    return RemittanceAdvice;

                case SubTransactionTypeEnum.ObtatiaMemberRegister:
                    return MemberRegister;

                // The KSA type is the only one that maps to the encounter submission name.
                case SubTransactionTypeEnum.KsaEncounterSubmission:
                    return EncounterSubmission;

                // Any other sub transaction type gives null rather than throwing, so callers must
                // handle a null name.
                default:
                    return null;
            }
        }
    }
}
