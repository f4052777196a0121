/*
 * Contract for a rule that checks one root object and returns the errors it finds.
 */
using System.Collections.Generic;
using Galvelin.Connect;

namespace Wolverine.Entities.Contracts
{
    public interface IRootObjectRule<in T> where T : RootObject
    {
        IList<ValidationErrorMessage> ApplyRule(T rootObject);
    }
}
