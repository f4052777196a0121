/*
 * Flat, all-settable row holding From/To, claim, IdPayer, payer and member ids, nullable claimed
 * amount and patient share, and a resubmission string.
 */
namespace Galvelin.Submission.Entities
{
    public class TableItemSummaryCs
    {
        public string From { get; set; }
        public string To { get; set; }
        public string ClaimId { get; set; }
        public string IdPayer { get; set; }
        public string PayerId { get; set; }
        public string MemberId { get; set; }
        public decimal? ClaimedAmount { get; set; }
        public decimal? PatientShare { get; set; }
        public string Resubmission { get; set; }
    }
}
