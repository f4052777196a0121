/*
 * Converts between TransactionTypeEnum and fixed transaction-type texts using a two-way table of
 * constants rather than Enum.TryParse. Parsing trims the input and then needs an exact,
 * case-sensitive match. Each of the ten listed members maps to its text and back, and anything
 * else gives None or null.
 */
using System;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services
{
    public static class TransactionTypeEnumExtensions
    {
        #region Private Members
        /// <summary>
        /// Each constant serves both as a switch label in ToTransactionType and as a return value
        /// in ToTransactionTypeAsString, so editing one changes both directions.
        /// </summary>
        private const string CLAIM_SUBMISSION   = "Claim.Submission";
        private const string REMITTANCE_ADVICE  = "Remittance.Advice";
        private const string PRIOR_REQUEST      = "Prior.Request";
        private const string PRIOR_AUTHORIZATION = "Prior.Authorization";
        private const string PERSON_REGISTER    = "Person.Register";
        private const string RX_REQUEST         = "eRx.Request";
        private const string MEMBER_REGISTER    = "Member.Register";
        /// <summary>
        /// These two texts have no dot and equal their member names, unlike the dotted texts around
        /// them.
        /// </summary>
        private const string INPATIENT_SUBMISSION  = "InpatientSubmission";
        private const string OUTPATIENT_SUBMISSION = "OutpatientSubmission";
        private const string ENCOUNTER_SUBMISSION = "Encounter.Submission";
        #endregion

        #region Public Members
        public static TransactionTypeEnum ToTransactionType(this string s)
        {
            if (s == null)
            {
                return TransactionTypeEnum.None;
            }
            // Only surrounding whitespace is forgiven: " Claim.Submission " gives ClaimSubmission,
            // while "claim.submission" or "ClaimSubmission" gives None.
            s = s.Trim();

            if (s != null)
            {
                switch (s)
                {
                    case CLAIM_SUBMISSION:
                        return TransactionTypeEnum.ClaimSubmission;
                    case REMITTANCE_ADVICE:
                        return TransactionTypeEnum.RemittanceAdvice;
                    case PRIOR_REQUEST:
                        return TransactionTypeEnum.PriorRequest;
                    case PRIOR_AUTHORIZATION:
                        return TransactionTypeEnum.PriorAuthorization;
                    case PERSON_REGISTER:
                        return TransactionTypeEnum.PersonRegister;
                    // The text "eRx.Request" maps to the member ePrescription, whose name does not
                    // follow the text.
                    case RX_REQUEST:
                        return TransactionTypeEnum.ePrescription;
                    case MEMBER_REGISTER:
                        return TransactionTypeEnum.MemberRegister;
                    case INPATIENT_SUBMISSION:
                        return TransactionTypeEnum.InpatientSubmission;
                    case OUTPATIENT_SUBMISSION:
                        return TransactionTypeEnum.OutpatientSubmission;
                    case ENCOUNTER_SUBMISSION:
                        return TransactionTypeEnum.EncounterSubmission;
                }
            }
            // Unmatched text, including empty text, ends here as None.
            return TransactionTypeEnum.None;
        }

        public static string ToTransactionTypeAsString(this TransactionTypeEnum transactionType)
        {
            switch (transactionType)
            {
                // ClaimSubmission and PriorRequest are the two types for which CalculateUniqueId
                // builds ids from PayerId instead of SenderId.
                case TransactionTypeEnum.ClaimSubmission:
                    return CLAIM_SUBMISSION;

                case TransactionTypeEnum.RemittanceAdvice:
                    return REMITTANCE_ADVICE;

                case TransactionTypeEnum.PriorRequest:
                    return PRIOR_REQUEST;
                
                case TransactionTypeEnum.PriorAuthorization:
                    return PRIOR_AUTHORIZATION;

                case TransactionTypeEnum.PersonRegister:
                    return PERSON_REGISTER;

                case TransactionTypeEnum.ePrescription:
                    return RX_REQUEST;

                case TransactionTypeEnum.MemberRegister:
                    return MEMBER_REGISTER;

                case TransactionTypeEnum.InpatientSubmission:
                    return INPATIENT_SUBMISSION;

                case TransactionTypeEnum.OutpatientSubmission:
                    return OUTPATIENT_SUBMISSION;

                case TransactionTypeEnum.EncounterSubmission:
                    return ENCOUNTER_SUBMISSION;
            }

            // None and unlisted values give null.
            return null;
        }
        #endregion
    }
}
