/*
 * A common id and name, extended by the download and search file metadata.
 */
namespace Galvelin.Connectivity.Common.Entities
{
    public class FileMetaData
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
