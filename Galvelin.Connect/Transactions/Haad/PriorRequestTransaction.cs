/*
 * A HAAD prior request transaction of fixed type PriorRequest. It reports whether it holds any
 * root objects through the typed list.
 */
namespace Galvelin.Connect.Transactions.Haad
{
    public class PriorRequestTransaction : DohPostOfficeTransaction
    {
        public PriorRequestTransaction()
            : base(TransactionTypeEnum.PriorRequest)
        { }

        public bool HasRootObjects()
        {
            return this.RootObjects?.Count > 0;
        }
    }
}
