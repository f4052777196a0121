/*
 * File metadata plus the downloaded bytes, which log serialization leaves out.
 */
using Galvelin.Connectivity.Common.Attributes;

namespace Galvelin.Connectivity.Common.Entities
{
    public class DownloadFileMetaData : FileMetaData
    {
        [LogIgnore]
        public byte[] Content { get; set; }
    }
}
