/*
 * Packs root objects into new transactions first-fit: each object goes into the earliest
 * transaction that still has room, and only when none has room is a new transaction created for
 * it, with the given type, sender and receiver.
 */
using System.Collections.Generic;
using Galvelin.Connect.Transactions;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Helper;

namespace Galvelin.Submission.Services.Transactions.Split
{
    public class SplitNewTransactions
    {
        private readonly List<SplitNewTransactionInfo> _splitTransactionsInfo = new List<SplitNewTransactionInfo>();

        public void AddRootObjectInfo(SplitRootObjectInfo rootObjectInfo, SubTransactionTypeEnum transactionType, string senderId, string receiverId, int maxXmlFileSize)
        {
            foreach (SplitNewTransactionInfo info in _splitTransactionsInfo)
            {
                // Room means the new total stays below the limit minus a 10000 margin; with a
                // 4194304 limit, a transaction at 4180000 rejects an object of 5000, since 4185000
                // is not below 4184304.
                if (info.Size + rootObjectInfo.Size < maxXmlFileSize - 10000)
                {
                    info.AddRootObjectInfo(rootObjectInfo);
                    return;
                }
            }

            // An object that fits nowhere always gets its own transaction, even when its size
            // alone reaches the limit.
            var newInfo = new SplitNewTransactionInfo(TransactionHelper.CreateNewTransaction(transactionType, senderId, receiverId));
            newInfo.AddRootObjectInfo(rootObjectInfo);
            _splitTransactionsInfo.Add(newInfo);
        }

        /// <summary>
        /// Returns the transactions in the order they were created.
        /// </summary>
        public List<PostOfficeTransaction> GetTransactions()
        {
            var transactions = new List<PostOfficeTransaction>();
            foreach (SplitNewTransactionInfo info in _splitTransactionsInfo)
            {
                transactions.Add(info.Transaction);
            }

            return transactions;
        }
    }
}
