using System.Collections.Generic;
using Galvelin.Connect;

namespace Wolverine.Services.Contracts
{
    /// <summary>
    /// Interface indicating RulesApplier service.
    /// </summary>
    public interface IRulesApplier
    {
        /// <summary>
        /// Throws AggregateException when any delegate fails, and returns an empty list for null or
        /// empty input.
        /// </summary>
        IList<ValidationErrorMessage> Apply(IList<ApplyRuleLogic> rulesLogicList);
    }
}
