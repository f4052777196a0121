using System;
using System.IO;
using System.IO.Compression;

namespace Galvelin.Connect
{
    /// <summary>
    /// A file attached to a resubmission. It keeps the bytes and their Base64 text, which is what
    /// the XML carries.
    /// </summary>
    public class Attachment
    {
        public string Base64Content { get; private set; }
        public FileContent FileContent { get; private set; }

        /// <summary>
        /// The content is the Base64 text of the file (PDF, Base64) or of its GZip packing (GZip).
        /// Text that is not Base64 is kept as it is, with no bytes.
        /// </summary>
        public Attachment(string content, FileExtensionType fileExtensionType)
        {
            byte[] bytes = null;
            try
            {
                bytes = content == null ? null : Convert.FromBase64String(content);
            }
            catch (FormatException)
            {
            }

            if (bytes != null && fileExtensionType == FileExtensionType.GZip)
            {
                using (var input = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
                using (var output = new MemoryStream())
                {
                    input.CopyTo(output);
                    bytes = output.ToArray();
                }
            }

            this.FileContent = new FileContent { Content = bytes };
            this.Base64Content = bytes == null ? content : Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// The content is the Base64 text of the file, as the XML carries it.
        /// </summary>
        public Attachment(string content)
            : this(content, FileExtensionType.Base64)
        {
        }

        public Attachment(byte[] content, string fileName)
        {
            this.FileContent = new FileContent { FileName = fileName, Content = content };
            this.Base64Content = content == null ? null : Convert.ToBase64String(content);
        }
    }

    public class FileContent
    {
        public string FileName { get; set; }
        public byte[] Content { get; set; }
    }
}
