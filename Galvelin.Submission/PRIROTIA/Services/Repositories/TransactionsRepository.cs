/*
 * Deletes transaction records by id, sending the ids in chunks of 1000 on a shared connection and
 * inside the caller's transaction when one is open; errors are logged and wrapped in
 * SubmissionDatabaseException.
 */
using System;
using System.Collections.Generic;
using Dapper;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Galvelin.Submission.PRIROTIA.Services.Repositories.Contracts;
using Galvelin.Submission.Exceptions;

namespace Galvelin.Submission.PRIROTIA.Services.Repositories
{
    public class TransactionsRepository : BaseRepository, ITransactionsRepository
    {
        public TransactionsRepository(IDbInfrastructure dbInfrastructure)
            : base(dbInfrastructure)
        {
        }

        public void DeleteTransactionsByIds(IList<string> transactionIds)
        {
            // Unlike the validation message deletion, a null list throws here, outside the try, so
            // the caller receives the ArgumentNullException itself.
            if (transactionIds == null)
            {
                throw new ArgumentNullException("transactionIds");
            }
            try
            {
                var connection = DbInfrastructure.CreateOrGetExistingConnection();

                var chunkedTransactionIds = transactionIds.Chunk(1000);
                foreach (var chunk in chunkedTransactionIds)
                {
                    connection.Execute(Resources.SqlQueries.DeleteTransactionsByIds, new { TransactionIdList = chunk }, DbInfrastructure.Transaction, COMMAND_TIMEOUT);
                }

                // The connection is disposed only when no transaction owns it; with one, it stays
                // open for the commit.
                if (DbInfrastructure.Transaction == null) connection.Dispose();
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                throw new SubmissionDatabaseException("Transactions deletion was failed.", ex);
            }
        }
    }
}
