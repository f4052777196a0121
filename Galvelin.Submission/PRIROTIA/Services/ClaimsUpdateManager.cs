/*
 * Writes imported claims back to the database and then clears the transactions they belonged to.
 * ImportClaims first copies transaction and encounter identifiers from the matching stored claims
 * onto the incoming ones. It then saves all incoming claims in one unit of work. After that it
 * deletes validation messages and transactions for the distinct transaction ids in a second unit
 * of work. Nothing happens when either list is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Templates;
using Galvelin.Common.UnitOfWork;
using Galvelin.Submission.PRIROTIA.Entities;
using Galvelin.Submission.PRIROTIA.Services.Contracts;
using Galvelin.Submission.PRIROTIA.Services.Repositories.Contracts;

namespace Galvelin.Submission.PRIROTIA.Services
{
    public class ClaimsUpdateManager : IClaimsUpdateManager
    {
        private readonly IClaimsRepository _claimsRepository;
        private readonly IValidationMessagesRepository _validationMessagesRepository;
        private readonly ITransactionsRepository _transactionsRepository;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public ClaimsUpdateManager(IClaimsRepository claimsRepository,
            IValidationMessagesRepository validationMessagesRepository,
            ITransactionsRepository transactionsRepository,
            IUnitOfWorkFactory unitOfWorkFactory)
        {
            _claimsRepository = claimsRepository;
            _validationMessagesRepository = validationMessagesRepository;
            _transactionsRepository = transactionsRepository;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public void ImportClaims(IList<Claim> claims, IList<Claim> claimsFromDatabase)
        {
            if (claims.IsNullOrEmpty() || claimsFromDatabase.IsNullOrEmpty())
            {
                return;
            }

            foreach (var claim in claims)
            {
                // Matching is by Id with a linear search per claim, so cost grows with the product
                // of both list sizes; claims with no stored match keep their own values and are
                // still saved.
                var claimFromDb = claimsFromDatabase?.FirstOrDefault(x => x.Id == claim.Id);
                if (claimFromDb != null)
                {
                    // Carrying the stored transaction id lets the cleanup step below find which
                    // transactions to delete.
                    claim.TransactionUniqueId = claimFromDb.TransactionUniqueId;
                    if (claimFromDb.Encounter != null && claim.Encounter != null)
                    {
                        // Diagnoses are pointed at the stored encounter's id so they agree with
                        // the encounter id just copied.
                        claim.Encounter.Id = claimFromDb.Encounter.Id;

                        if (!claim.Diagnoses.IsNullOrEmpty())
                        {
                            foreach (var diag in claim.Diagnoses)
                            {
                                diag.EncounterId = claimFromDb.Encounter.Id;
                            }
                        }
                    }
                }
            }

            // The update commits before any cleanup starts; an exception here skips Commit and the
            // deletion step entirely.
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.Create())
            {
                _claimsRepository.UpdateClaims(claims);

                unitOfWork.Commit();
            }

            // Blank ids are dropped and duplicates removed, e.g. ids A, A, null, B yield A and B.
            var transactionsToRemoveValidationMessages = claims
                .Select(x => x.TransactionUniqueId)
                .Where(x => !String.IsNullOrWhiteSpace(x))
                .Distinct()
                .ToList();

            if (!transactionsToRemoveValidationMessages.IsNullOrEmpty())
            {
                using (IUnitOfWork unitOfWork = _unitOfWorkFactory.Create())
                {
                    // Messages are deleted before their transactions, and both deletions commit
                    // together.
                    _validationMessagesRepository.DeleteValidationMessagesByTransactionsIds(transactionsToRemoveValidationMessages);
                    _transactionsRepository.DeleteTransactionsByIds(transactionsToRemoveValidationMessages);

                    unitOfWork.Commit();
                }
            }
        }
    }
}
