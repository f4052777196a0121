/*
 * Flat, all-settable row holding From/To, claim id, IdPayer, payment reference, and payment and
 * take-back amounts that stay null when absent.
 */
namespace Galvelin.Submission.Entities
{
    public class TableItemSummaryRa
    {
        public string From { get; set; }
        public string To { get; set; }
        public string ClaimId { get; set; }
        public string IdPayer { get; set; }
        public string PaymentReference { get; set; }
        public decimal? PaymentAmount { get; set; }
        public decimal? TakeBackAmount { get; set; }
    }
}
