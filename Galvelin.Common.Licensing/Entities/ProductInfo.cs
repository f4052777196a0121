namespace Galvelin.Common.Licensing.Entities
{
    /// <summary>
    /// The product as the licence library defines it.
    /// </summary>
    public class ProductInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int MajorVersion { get; set; }
        public int MinorVersion { get; set; }
        public string EncryptionKey { get; set; }
        public string PublicKey { get; set; }
        public string Guid { get; set; }
    }
}
