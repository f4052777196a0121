/*
 * Supplies the state shared by every rule: an id, the transaction types it supports as flags, its
 * rule-set type, and validation settings that fall back to the global settings until a value is
 * set. The lock is static, so all rule instances share it.
 */
using Galvelin.Connect;
using Galvelin.Connect.Services;
using Wolverine.Entities.Contracts;

namespace Wolverine.Entities
{
    public abstract class BaseRule : IRule
    {
        public string RuleId { get; set; }

        public ValidationSettings ValidationSettings
        {
            get => _validationSettings ?? (_validationSettings = GlobalSettings.Settings);
            set
            {
                lock (_lockObj)
                {
                    _validationSettings = value;
                }
            }
        }

        public ValidationRulesSet RuleSetType { get; protected set; }
        public TransactionTypeEnum SupportedTransactions { get; set; }

        private ValidationSettings _validationSettings;
        private static readonly object _lockObj = new object();

        protected BaseRule()
        {
        }
    }
}
