/*
 * Groups post-office transactions by the extension-less file name generated for each, treating
 * names that differ only in case as equal. AddTransaction fills the groups, Transactions and
 * TransactionsCount read across all of them, and GenerateFileNameIndices delegates to each group
 * in turn.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galvelin.Connect.Transactions;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories.Interfaces;

namespace Galvelin.Submission.Repositories
{
    public class TransactionsRepository : ITransactionsRepository
    {
        #region Collections

        public List<TransactionsRepositoryGroup> Groups { get; } = new List<TransactionsRepositoryGroup>();

        /// <summary>
        /// Builds a new flattened list on each read, ordered by group and then by insertion, so
        /// changes to the returned list do not reach the groups.
        /// </summary>
        public List<PostOfficeTransaction> Transactions
        {
            get
            {
                var list = new List<PostOfficeTransaction>();

                foreach (var group in Groups)
                {
                    foreach (var transaction in group.Transactions)
                    {
                        list.Add(transaction);
                    }
                }

                return list;
            }
        }

        public int TransactionsCount => Groups?.Sum(x => x.Transactions.Count) ?? 0;

        #endregion

        #region Methods

        public void AddTransaction(PostOfficeTransaction transaction, SubTransactionTypeEnum transactionType)
        {
            // Transactions with zero records are dropped silently, with no file name set and no
            // group touched.
            if (transaction.RecordCount == 0)
            {
                return;
            }

            transaction.TransactionFileName = TransactionHelper.GenerateTransactionFileName(transaction, transactionType, 0, 0);
            var fileNameWithoutExt = Path.GetFileNameWithoutExtension(transaction.TransactionFileName);

            // The match uses the current culture and ignores case, so keys "Claims_A" and
            // "claims_a" share one group.
            var group = Groups.FirstOrDefault(x => string.Equals(x.OriginalFileName, fileNameWithoutExt, System.StringComparison.CurrentCultureIgnoreCase));

            if (group == null)
            {
                // A new group keeps the type it was created with; later transactions with the same
                // key join it whatever type they were added with.
                group = new TransactionsRepositoryGroup(fileNameWithoutExt, transactionType);
                group.Transactions.Add(transaction);

                Groups.Add(group);
            }
            else
            {
                group.Transactions.Add(transaction);
            }
        }

        public void GenerateFileNameIndices()
        {
            foreach (var group in Groups)
            {
                group.GenerateFileNameIndices();
            }
        }

        #endregion
    }
}
