/*
 * Transaction whose constructor only fixes the type to RxRequest.
 */
namespace Galvelin.Connect.Obtatia.Transactions
{
    public class RxRequestTransaction : ObtatiaPostOfficeTransaction
    {
        public RxRequestTransaction()
            : base(TransactionTypeEnum.RxRequest)
        { }
    }
}
