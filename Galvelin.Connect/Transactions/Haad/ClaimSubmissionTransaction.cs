/*
 * A HAAD claim submission transaction whose type is fixed as ClaimSubmission.
 */
namespace Galvelin.Connect.Transactions.Haad
{
    public class ClaimSubmissionTransaction : DohPostOfficeTransaction
    {
        public ClaimSubmissionTransaction()
            : base(TransactionTypeEnum.ClaimSubmission)
        { }
    }
}
