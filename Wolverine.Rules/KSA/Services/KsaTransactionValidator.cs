// Stand-in: the KSA rule catalogue can't be had, so this validator runs Wolverine's engine over the
// (empty) rule set of this assembly. See Services/TransactionValidator.cs.
using Galvelin.Connect;
using Galvelin.Connect.Aladdin.Transactions;
using Wolverine.Entities;
using Wolverine.Rules.Services;

namespace Wolverine.Rules.KSA.Services
{
    public static class KsaTransactionValidator
    {
        public static ValidationResult Validate(KsaPostOfficeTransaction transaction)
        {
            return TransactionValidator.Validate(typeof(KsaTransactionValidator).Assembly, GlobalSettings.Settings, transaction, transaction?.RootObjects);
        }
    }
}
