// Stand-in: the OBTATIA rule catalogue can't be had, so this validator runs Wolverine's engine over the
// (empty) rule set of this assembly. See Services/TransactionValidator.cs.
using Galvelin.Connect;
using Galvelin.Connect.Obtatia.Transactions;
using Wolverine.Entities;
using Wolverine.Rules.Services;

namespace Wolverine.Rules.OBTATIA.Services
{
    public static class ObtatiaTransactionValidator
    {
        public static ValidationResult Validate(ObtatiaPostOfficeTransaction transaction)
        {
            return TransactionValidator.Validate(typeof(ObtatiaTransactionValidator).Assembly, GlobalSettings.Settings, transaction, transaction?.RootObjects);
        }
    }
}
