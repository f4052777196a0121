/*
 * Person registration transaction whose constructor fixes the type to PersonRegisterRequest.
 */
namespace Galvelin.Connect.Obtatia.Transactions
{
    public class PersonRegisterTransaction : ObtatiaPostOfficeTransaction
    {
        public PersonRegisterTransaction()
            : base(TransactionTypeEnum.PersonRegisterRequest) { }
    }
}
