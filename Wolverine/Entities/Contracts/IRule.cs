using Galvelin.Connect;

namespace Wolverine.Entities.Contracts
{
    public interface IRule
    {
        /// <summary>
        /// Compared exactly against the disabled-rule IDs.
        /// </summary>
        string RuleId { get; set; }
        ValidationSettings ValidationSettings { get; set; }
        ValidationRulesSet RuleSetType { get; }
        /// <summary>
        /// Property indicating what transaction are supported by specific rule.
        /// </summary>
        TransactionTypeEnum SupportedTransactions { get; set; }
    }
}
