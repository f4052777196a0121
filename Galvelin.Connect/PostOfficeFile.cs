using System;

namespace Galvelin.Connect
{
    /// <summary>
    /// A transaction file as generated, uploaded or listed by a post office.
    /// </summary>
    public class PostOfficeFile
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string SenderId { get; set; }
        public string ReceiverId { get; set; }
        public string ReferenceNumber { get; set; }
        public DateTime? TransactionDate { get; set; }
        public int? RecordCount { get; set; }
        public DispositionFlagEnum DispositionFlag { get; set; }
        public bool? IsDownloaded { get; set; }
        public byte[] Content { get; set; }
    }
}
