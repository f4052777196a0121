/*
 * Data access for claims, and for transactions and validation messages looked up or deleted by
 * string ids. Searches return either a ClaimsPagedList or plain lists with activities, diagnoses
 * or dispensed-claimed data.
 */
namespace Galvelin.Submission.PRIROTIA.Services.Repositories.Contracts {
    using System.Collections.Generic;
    using Galvelin.Submission.PRIROTIA.Entities;

    public interface IClaimsRepository {
        ClaimsPagedList SearchClaims(ClaimSearchCriteria searchCriteria);
        IList<Claim> SearchClaimsWithActivitiesAndDiagnoses(ClaimSearchCriteria searchCriteria);
        IList<Claim> SearchDispensedClaimedClaimsWithActivities(ClaimSearchCriteria searchCriteria);
        IList<Claim> GetClaimsByIds(IList<string> claimsIdList);
        void UpdateClaims(IList<Claim> claims);
    }

    /// <summary>
    /// Another ITransactionsRepository exists in Galvelin.Submission.Repositories.Interfaces, so
    /// using directives decide which one a file sees.
    /// </summary>
    public interface ITransactionsRepository
    {
        void DeleteTransactionsByIds(IList<string> transactionIds);
    }

    public interface IValidationMessagesRepository {
        IList<ValidationMessage> GetValidationMessagesByTransactionIdList(IList<string> transactionIdList);
        void DeleteValidationMessagesByTransactionsIds(IList<string> transactionIds);
    }
}
