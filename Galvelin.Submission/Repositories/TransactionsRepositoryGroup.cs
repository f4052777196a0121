/*
 * Callers fill Transactions for one original file name and sub-transaction type, then call
 * GenerateFileNameIndices, which overwrites each transaction's TransactionFileName through
 * TransactionHelper, numbering by list position.
 */
using System.Collections.Generic;
using Galvelin.Connect.Transactions;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Helper;

namespace Galvelin.Submission.Repositories
{
    /// <summary>
    /// The transactions whose output files would share one name. GenerateFileNameIndices names
    /// them again, numbered "i of n" when there are several.
    /// </summary>
    public class TransactionsRepositoryGroup
    {
        public TransactionsRepositoryGroup(string originalFileName, SubTransactionTypeEnum transactionType)
        {
            OriginalFileName = originalFileName;
            TransactionType = transactionType;
        }

        public string OriginalFileName { get; }

        public SubTransactionTypeEnum TransactionType { get; }

        public List<PostOfficeTransaction> Transactions { get; set; } = new List<PostOfficeTransaction>();

        public void GenerateFileNameIndices()
        {
            var count = Transactions.Count;
            for (var i = 0; i < count; i++)
            {
                // For three transactions, they get indices 1, 2 and 3, each with count 3. A lone
                // transaction gets the name without numbering. An empty list changes nothing.
                Transactions[i].TransactionFileName = count > 1
                    ? TransactionHelper.GenerateTransactionFileName(Transactions[i], TransactionType, i + 1, count)
                    : TransactionHelper.GenerateTransactionFileName(Transactions[i], TransactionType);
            }
        }
    }
}
