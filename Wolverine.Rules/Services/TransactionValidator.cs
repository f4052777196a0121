// Wolverine.Rules is a plain stand-in for the regulators' rule catalogue (HAAD/DOH, OBTATIA, KSA),
// which is not part of this source and can't be had: the part holds no rules of its own. Its three
// validators run Wolverine's engine over whatever rules this assembly holds, which today is none, so
// every transaction passes them.
using System.Collections.Generic;
using System.Reflection;
using Galvelin.Connect;
using Galvelin.Connect.Transactions;
using Wolverine.Entities.Contracts;
using Wolverine.Services;

namespace Wolverine.Rules.Services
{
    /// <summary>
    /// Runs the rules found in an assembly over a transaction and its root objects.
    /// </summary>
    internal static class TransactionValidator
    {
        internal static ValidationResult Validate<T, R>(Assembly rulesAssembly, ValidationSettings validationSettings, T transaction, IEnumerable<R> rootObjects)
            where T : PostOfficeTransaction
            where R : RootObject
        {
            var rules = new AssemblyService().GetRulesList<IRule>(rulesAssembly);
            return new RulesService<T, R>(rules, validationSettings).Apply(transaction, rootObjects);
        }
    }
}
