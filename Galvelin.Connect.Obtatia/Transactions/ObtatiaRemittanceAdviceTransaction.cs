/*
 * Remittance advice transaction whose constructor only fixes the type to RemittanceAdvice.
 */
namespace Galvelin.Connect.Obtatia.Transactions
{
    public class ObtatiaRemittanceAdviceTransaction : ObtatiaPostOfficeTransaction
    {
        public ObtatiaRemittanceAdviceTransaction()
            : base(TransactionTypeEnum.RemittanceAdvice)
        { }
    }
}
