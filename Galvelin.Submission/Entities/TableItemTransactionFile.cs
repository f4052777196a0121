/*
 * Data record naming a file together with its From and To strings and an optional record count.
 */
namespace Galvelin.Submission.Entities
{
    public class TableItemTransactionFile
    {
        public string From { get; set; }
        public string To { get; set; }
        public int? RecordCount { get; set; }
        public string FileName { get; set; }
    }
}
