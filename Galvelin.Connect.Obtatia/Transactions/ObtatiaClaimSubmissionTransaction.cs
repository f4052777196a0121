/*
 * Claim submission transaction whose constructor only fixes the type to ClaimSubmission.
 */
namespace Galvelin.Connect.Obtatia.Transactions
{
    public class ObtatiaClaimSubmissionTransaction : ObtatiaPostOfficeTransaction
    {
        public ObtatiaClaimSubmissionTransaction() 
            : base(TransactionTypeEnum.ClaimSubmission)
        { }
    }
}
