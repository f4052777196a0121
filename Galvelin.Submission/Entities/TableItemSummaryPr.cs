/*
 * Flat, all-settable row holding From/To, member, payer and TpaId identifiers, and a package name,
 * all as strings.
 */
namespace Galvelin.Submission.Entities
{
    public class TableItemSummaryPr
    {
        public string From { get; set; }
        public string To { get; set; }
        public string MemberId { get; set; }
        public string PayerId { get; set; }
        public string TpaId { get; set; }
        public string PackageName { get; set; }
    }
}
