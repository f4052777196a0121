/*
 * An observation recorded under an activity. Its code, value and value type are each held as
 * Sourceable text.
 */
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class Observation : TransactionObjectBase
    {
        public Activity Parent { get; set; }
        public Sourceable<string, string> Code { get; set; }
        public Sourceable<string, string> Value { get; set; }
        public Sourceable<string, string> ValueType { get; set; }
    }
}
