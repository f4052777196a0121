/*
 * Contract for a rule that checks a whole post office transaction and returns the errors it finds.
 */
using System.Collections.Generic;
using Galvelin.Connect;
using Galvelin.Connect.Transactions;

namespace Wolverine.Entities.Contracts
{
    public interface ITransactionRule<in T> where T : PostOfficeTransaction
    {
        IList<ValidationErrorMessage> ApplyRule(T transaction);
    }
}
