namespace Galvelin.Common.Services.ZipArchivingService
{

    /// <summary>
    /// A wrapper class for wrapping entity
    /// </summary>
    public class ZipArchiveEntity
    {

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public byte[] Content { get; set; }

        /// <summary>
        /// Gets or sets the name of the entity.
        /// </summary>
        /// <value>The name of the entity.</value>
        public string EntityName { get; set; }

    }
}
