/*
 * File metadata for search results, adding sender, receiver, record count, a download flag and the
 * transaction date.
 */
using System;

namespace Galvelin.Connectivity.Common.Entities
{
    public class SearchFileMetaData : FileMetaData
    {
        public string SenderId { get; set; }
        public string ReceiverId { get; set; }
        public int RecordCount { get; set; }
        public bool IsDownloaded { get; set; }
        public DateTime TransactionDate { get; set; }
    }
}
