/*
 * A HAAD remittance advice transaction whose type is fixed as RemittanceAdvice.
 */
namespace Galvelin.Connect.Transactions.Haad
{
    public class RemittanceAdviceTransaction : DohPostOfficeTransaction
    {
        public RemittanceAdviceTransaction()
            : base(TransactionTypeEnum.RemittanceAdvice)
        { }
    }
}
