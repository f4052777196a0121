namespace Falcon.Entities
{
    /// <summary>
    /// One stored version of a coding file, with its raw content and the update it came from.
    /// </summary>
    internal class CodingFileHistory
    {
        public long Id { get; set; }

        public int CodingFileId { get; set; }

        public long UpdateId { get; set; }

        public string Title { get; set; }

        public string FullName { get; set; }

        public byte[] Content { get; set; }
    }
}
