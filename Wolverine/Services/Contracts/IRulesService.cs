/*
 * Declares the deferred rule call that an applier runs, and the contract that validates a
 * transaction with its root objects into one ValidationResult.
 */
using System.Collections.Generic;
using Galvelin.Connect;
using Galvelin.Connect.Transactions;

namespace Wolverine.Services.Contracts
{
    public delegate IList<ValidationErrorMessage> ApplyRuleLogic();

    /// <summary>
    /// Interface indicating RulesService service.
    /// </summary>
    public interface IRulesService<in T, in R> where T : PostOfficeTransaction
                                               where R : RootObject
    {
        ValidationResult Apply(T transaction, IEnumerable<R> rootObjects);
    }
}
