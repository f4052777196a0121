/*
 * A diagnosis code under a root object, held as a Sourceable with a Parent link.
 */
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class Diagnosis : TransactionObjectBase
    {
        public RootObject Parent { get; set; }
        public Sourceable<string, string> Code { get; set; }
    }
}
