/*
 * Prepares rule lists for a run. It keeps the rules whose transaction flags include a given type,
 * drops the rules whose id is disabled, and gives one settings object to every rule. RulesService
 * chains the first two.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Wolverine.Entities.Contracts;

namespace Wolverine.Extensions
{
    public static class RulesListExtensions
    {
        public static IList<T> FilterByTransactionType<T>(this IEnumerable<T> rulesList, TransactionTypeEnum transactionType)
            where T : IRule
        {
            // HasFlag needs every bit of the requested type: a rule flagged A|B matches A but not
            // A|C.
            return rulesList.Where(x => x.SupportedTransactions.HasFlag(transactionType)).ToList();
        }

        public static IList<T> ExcludeDisabledRules<T>(this IList<T> rulesList, IList<string> disabledRules)
            where T : IRule
        {
            // A null list disables nothing.
            disabledRules = disabledRules ?? new List<string>();
            return rulesList
                .Where(r => !disabledRules.Contains(r.RuleId))
                .ToList();
        }

        public static IList<T> AddLocalSettings<T>(this IList<T> rulesList, ValidationSettings settings) where T : class, IRule
        {
            foreach (T rule in rulesList)
            {
                rule.ValidationSettings = settings;
            }
            return rulesList;
        }
    }
}
