// Stand-in: the HAAD/DOH rule catalogue can't be had, so this validator runs Wolverine's engine over the
// (empty) rule set of this assembly. See Services/TransactionValidator.cs.
using Galvelin.Connect;
using Galvelin.Connect.Transactions;
using Wolverine.Entities;
using Wolverine.Rules.Services;

namespace Wolverine.Rules.Haad.Services
{
    public static class HaadTransactionValidator
    {
        public static ValidationResult Validate(DohPostOfficeTransaction transaction)
        {
            return TransactionValidator.Validate(typeof(HaadTransactionValidator).Assembly, GlobalSettings.Settings, transaction, transaction?.RootObjects);
        }
    }
}
