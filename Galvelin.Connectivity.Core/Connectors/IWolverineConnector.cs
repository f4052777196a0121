using Galvelin.Connect;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents the Wolverine validation connectivity.
    /// </summary>
    public interface IWolverineConnector : IConnector
    {
        /// <summary>
        /// Validates a BasePostOfficeConnector transaction.
        /// </summary>
        /// <typeparam name="T">Type of the sending transaction</typeparam>
        /// <param name="transaction">The instance of the <see cref="Galvelin.Connect.Transactions.PostOfficeTransaction"/>.</param>
        /// <returns>Instance of the <see cref="ValidationResult" /> object.</returns>
        ValidationResult ValidateTransaction<T>(T transaction) where T : PostOfficeTransaction;
    }
}
