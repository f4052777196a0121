/*
 * Deletes and loads validation messages keyed by transaction id, splitting the ids into chunks of
 * 1000. Deletion runs the chunks one after another on one connection, within the caller's
 * transaction when there is one. Loading queries the chunks in parallel, each on its own
 * connection request, and gathers the rows into a thread-safe collection. Both methods treat a
 * null id list as nothing to do, and they wrap database errors in SubmissionDatabaseException
 * after logging them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Galvelin.Submission.PRIROTIA.Entities;
using Galvelin.Submission.PRIROTIA.Services.Repositories.Contracts;
using Galvelin.Submission.Exceptions;

namespace Galvelin.Submission.PRIROTIA.Services.Repositories
{
    public class ValidationMessagesRepository : BaseRepository, IValidationMessagesRepository
    {
        public ValidationMessagesRepository(IDbInfrastructure dbInfrastructure)
            : base(dbInfrastructure)
        {
        }

        public void DeleteValidationMessagesByTransactionsIds(IList<string> transactionIds)
        {
            if (transactionIds == null)
            {
                // Returning without error means a null list simply deletes nothing, unlike
                // TransactionsRepository, which throws.
                return;
            }
            try
            {
                var connection = DbInfrastructure.CreateOrGetExistingConnection();

                var chunkedTransactionIds = transactionIds.Chunk(1000);
                foreach (var chunk in chunkedTransactionIds)
                {
                    connection.Execute(Resources.SqlQueries.DeleteValidationMessagesByTransactionIds, new { TransactionIdList = chunk }, DbInfrastructure.Transaction, COMMAND_TIMEOUT);
                }
                // The connection is left open while a transaction is active, so that the
                // transaction's owner can commit or roll back.
                if (DbInfrastructure.Transaction == null) connection.Dispose();
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                throw new SubmissionDatabaseException("Transactions deletion was failed.", ex);
            }
        }

        public IList<ValidationMessage> GetValidationMessagesByTransactionIdList(IList<string> transactionIdList)
        {
            // Null returns null rather than an empty list, so callers must check for it.
            if (transactionIdList == null)
                return null;
            try
            {
                var allValidationMessages = new BlockingCollection<ValidationMessage>();

                var chunkedTransactionIdList = transactionIdList.Chunk(1000);
                // Chunks run concurrently, and BlockingCollection takes the adds from many
                // threads; the order of the result therefore does not follow the order of the
                // input ids.
                Parallel.ForEach(chunkedTransactionIdList, transactionIdListChunk =>
                {
                    var connection = DbInfrastructure.CreateOrGetExistingConnection();
                    try
                    {
                        // No transaction is passed to this read, unlike the delete above.
                        var validationMessagesList = connection.Query<ValidationMessage>(Resources.SqlQueries.GetValidationMessagesByTransactionIds,
                            new { TransactionIdList = transactionIdListChunk }, commandTimeout: COMMAND_TIMEOUT).ToList();

                        foreach (var validationMessage in validationMessagesList)
                        {
                            allValidationMessages.Add(validationMessage);
                        }
                    }
                    finally
                    {
                        if (DbInfrastructure.Transaction == null) connection.Dispose();
                    }
                });

                // Parallel.ForEach has returned by now, so every chunk's messages are in the
                // collection; a failure in any chunk instead surfaces as an AggregateException
                // that is wrapped below.
                return allValidationMessages.ToList();
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                throw new SubmissionDatabaseException("Search for validation messages was failed.", ex);
            }
        }
    }
}
