/*
 * Split plan for one transaction: a header size plus one size-and-root-object entry per claim.
 */
using System.Collections.Generic;

namespace Galvelin.Submission.Services.Transactions.Split
{
    public class SplitTransactionInfo
    {
        public int HeaderSize { get; set; }
        public List<SplitRootObjectInfo> RootObjectsInfo { get; set; } = new List<SplitRootObjectInfo>();
    }
}
