/*
 * Wraps one output transaction being filled during a split and keeps a running total of the sizes
 * of the root objects added to it.
 */
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;

namespace Galvelin.Submission.Services.Transactions.Split
{
    public class SplitNewTransactionInfo
    {
        public int Size { get; private set; }
        public PostOfficeTransaction Transaction { get; }

        public SplitNewTransactionInfo(PostOfficeTransaction transaction)
        {
            Transaction = transaction;
        }

        /// <summary>
        /// Each add appends the root object, refreshes the header record count from the
        /// transaction's record count, and grows Size by the object's measured size, which
        /// SplitNewTransactions checks against its limit.
        /// </summary>
        public void AddRootObjectInfo(SplitRootObjectInfo rootObjectInfo)
        {
            Transaction.AddRootObject(rootObjectInfo.RootObject);
            Transaction.HeaderRecordCount = Transaction.RecordCount.ToSourceableNullableInt();
            Size += rootObjectInfo.Size;
        }
    }
}
