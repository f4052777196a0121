/*
 * Validates one transaction by turning each applicable rule into a deferred call and passing the
 * list to a rules applier. The constructor fixes the rules, the disabled rule ids and, optionally,
 * local settings. Apply filters the rules by the transaction's type and the disabled ids. It
 * queues each transaction rule once and each root-object rule once per root object, then wraps the
 * returned errors in a ValidationResult. An AggregateException from the applier becomes a result
 * with code -1000 instead of a throw.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Services;
using Galvelin.Connect.Transactions;
using Wolverine.Entities;
using Wolverine.Entities.Contracts;
using Wolverine.Extensions;
using Wolverine.Services.Contracts;

namespace Wolverine.Services
{
    public class RulesService<T, R> : IRulesService<T, R> where T : PostOfficeTransaction
                                                          where R : RootObject
    {
        public RulesService(IEnumerable<IRule> rules, ValidationSettings localValidationSettings = null)
        {
            if (rules == null)
            {
                LoggingService.Log.Warn("Rules list is null!");
                rules = new List<IRule>();
            }
            _rules = rules.ToList();
            _rulesApplier = new RulesApplier();
            // Local disabled rules override the global ones. If local settings exist but their
            // DisabledRules is null, the global list is used. A null list here disables nothing.
            _disabledRules = localValidationSettings?.DisabledRules ?? GlobalSettings.Settings?.DisabledRules;

            if (localValidationSettings != null)
            {
                foreach (var rule in _rules)
                {
                    // This sets the settings on the rule objects themselves, so anyone else
                    // holding the same instances sees the change.
                    rule.ValidationSettings = localValidationSettings;
                }
            }

            if (_rules.IsNullOrEmpty())
            {
                LoggingService.Log.Warn("Rules list is empty.");
            }
        }

        /// <summary>
        /// Returns this so calls can be chained. A null applier keeps the current applier.
        /// </summary>
        public IRulesService<T, R> SetRulesApplier(IRulesApplier applier)
        {
            if (applier == null)
            {
                LoggingService.Log.Warn("Trying to set NULL as rules applier.");
                return this;
            }

            _rulesApplier = applier;
            return this;
        }

        public ValidationResult Apply(T transaction, IEnumerable<R> rootObjects = null)
        {
            if (transaction == null)
            {
                LoggingService.Log.Warn("Trying to apply rules for NULL as a transaction object.");
                // A null transaction gives a null result rather than an exception.
                return null;
            }

            var rulesLogic = PrepareRulesLogic(transaction, rootObjects);
            try
            {
                var errnos = _rulesApplier.Apply(rulesLogic) ?? new List<ValidationErrorMessage>();
                var result = new ValidationResult { ErrorCollection = new ValidationErrorsCollection() };
                result.ErrorCollection.ValidationErrors.AddRange(errnos);
                return result;
            }
            catch (System.AggregateException exception)
            {
                // The full exception text goes to the log, while the result carries only the
                // messages, joined by CRLF.
                string innerErrors = string.Join("\r\n", exception.Flatten().InnerExceptions.Select(e => e.ToString()));
                LoggingService.Log.Error(innerErrors);
                string innerExceptions = string.Join("\r\n", exception.Flatten().InnerExceptions.Select(e => e.Message));
                var retVal = new ValidationResult { Description = innerExceptions, Code = -1000 };
                return retVal;
            }
        }

        private IList<ApplyRuleLogic> PrepareRulesLogic(T transaction, IEnumerable<R> rootObjects)
        {
            var applyRuleLogicList = new List<ApplyRuleLogic>();

            LoggingService.Log.Debug($"List of provided rules : {string.Join(",", _rules.Select(x => x.RuleId))}");
            LoggingService.Log.Debug($"List of DisabledRules : {string.Join(",", _disabledRules ?? new List<string>())}");

            LoggingService.Log.Debug($"Transaction type is '{transaction.TransactionType.Value.ToTransactionTypeAsString()}'");

            var rules = _rules
                .FilterByTransactionType(transaction.TransactionType.Value)
                .ExcludeDisabledRules(_disabledRules);

            LoggingService.Log.Debug($"List of filtered rules : {string.Join(",", rules.Select(x => x.RuleId))}");

            foreach (var rule in rules.OfType<ITransactionRule<T>>())
            {
                // foreach gives each iteration a fresh variable, so every closure runs its own
                // rule.
                applyRuleLogicList.Add(() => rule.ApplyRule(transaction));
            }

            var encounters = rootObjects?.ToList();

            // With two root-object rules and three root objects, six calls are queued. With null
            // root objects, only the transaction rules run.
            if (rootObjects != null)
                foreach (var rule in rules.OfType<IRootObjectRule<R>>())
                {
                    foreach (var encounter in encounters)
                    {
                        applyRuleLogicList.Add(() => rule.ApplyRule(encounter));
                    }
                }

            return applyRuleLogicList;
        }

        private readonly IList<IRule> _rules;
        private IRulesApplier _rulesApplier;
        private readonly IList<string> _disabledRules;
    }
}
