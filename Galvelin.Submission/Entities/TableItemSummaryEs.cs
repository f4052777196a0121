/*
 * Flat, all-settable row of encounter data: encounter id, provider code, patient id, type, and
 * start and end kept as strings.
 */
namespace Galvelin.Submission.Entities
{
    public class TableItemSummaryEs
    {
        public string EncounterId { get; set; }
        public string ProviderCode { get; set; }
        public string PatientId { get; set; }
        public string Type { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
    }
}
