/*
 * Holds claim details as strings only, so amounts and dates must be formatted before assignment.
 */
namespace Galvelin.Submission.PRIROTIA.Entities
{
    public class ClaimsViewModel
    {
        public string ClaimId { get; set; }

        public string Payer { get; set; }

        public string Tpa { get; set; }

        public string Status { get; set; }

        public string Description { get; set; }

        public string Patient { get; set; }

        public string MemberId { get; set; }

        public string Mrn { get; set; }

        public string ClaimedAmount { get; set; }

        public string EncounterStart { get; set; }

        public string SubmissionDate { get; set; }
    }
}
