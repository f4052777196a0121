using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Entities;

namespace Galvelin.Connectivity.Core.Splitters
{
    /// <summary>
    /// Splits a transaction into its valid and failed parts.
    /// </summary>
    public interface ITransactionSplitter
    {
        /// <summary>
        /// Splits the transaction by test-uploading each of its root objects.
        /// </summary>
        SplitTransactionResponse SplitTransaction(PostOfficeLogin login, PostOfficeTransaction transaction, bool isFailedResponseSaved = false);
    }
}
