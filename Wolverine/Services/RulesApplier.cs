/*
 * Runs a list of deferred rule calls in parallel and pools the error messages they return. If any
 * call threw, it raises all the collected exceptions together once every call has finished. The
 * order of the returned errors is not fixed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Wolverine.Services.Contracts;

namespace Wolverine.Services
{
    public class RulesApplier : IRulesApplier
    {
        #region Public Methods

        public IList<ValidationErrorMessage> Apply(IList<ApplyRuleLogic> rulesLogicList)
        {
            // A null or empty list gives an empty result, not an exception.
            if (rulesLogicList.IsNullOrEmpty())
            {
                LoggingService.Log.Warn("There is an empty list with rules logic!");
                return new List<ValidationErrorMessage>();
            }

            // These collections are thread-safe because the loop body runs on several threads at
            // once.
            var errorMessages = new ConcurrentBag<ValidationErrorMessage>();
            var exceptions = new ConcurrentQueue<Exception>();

            Parallel.ForEach(rulesLogicList, ruleLogic =>
            {
                try
                {
                    var errors = ruleLogic();
                    if(errors == null || errors.Count == 0)
                        return;
                    foreach (var error in errors)
                    {
                        errorMessages.Add(error);
                    }
                }
                catch (Exception exception)
                {
                    // A failing call does not stop the others. Its exception is kept so the caller
                    // sees every failure, and the errors gathered from the other calls are then
                    // lost with the throw.
                    exceptions.Enqueue(exception);
                    LoggingService.Log.Error($"Error while applying a rule logic. Description: {exception}");
                }
            }
                );

            if (exceptions.Count > 0)
                throw new AggregateException(exceptions);

            return new List<ValidationErrorMessage>(errorMessages);
        }
        #endregion
    }
}
