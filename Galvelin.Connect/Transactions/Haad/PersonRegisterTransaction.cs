/*
 * A HAAD person register transaction whose type is fixed as PersonRegister.
 */
namespace Galvelin.Connect.Transactions.Haad
{
    public class PersonRegisterTransaction : DohPostOfficeTransaction
    {
        public PersonRegisterTransaction()
            : base(TransactionTypeEnum.PersonRegister)
        { }
    }
}
