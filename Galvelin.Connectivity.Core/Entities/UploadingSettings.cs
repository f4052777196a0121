using log4net.Core;
using Galvelin.Common.Extensions;
using Galvelin.Connectivity.Common.Attributes;
using Galvelin.Connectivity.Common.Extensions;
using System;

namespace Galvelin.Connectivity.Core.Entities
{
    /// <summary>
    /// This class holds the needed settings to upload a single file.
    /// </summary>
    public class UploadingSettings
    {
        private static readonly string FILE_NAME_IS_EMPTY = $"File name is empty.File name should be provided when uploading a file";
        private static readonly string FILE_CONTENT_IS_EMPTY = "File content is empty!";

        /// <summary>
        /// Initializes a new <see cref="UploadingSettings"/>
        /// </summary>
        /// <param name="fileName">nvarchar (50) - ACK|OP|APR|PRO|REQ    The name of the file to send</param>
        /// <param name="fileContent">Varbinary(Max) - The file content</param>
        public UploadingSettings(string fileName, byte[] fileContent)
        {
            // Whitespace-only names are rejected as well as null ones; the error is logged before
            // throwing.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                FILE_NAME_IS_EMPTY.ToLog(Level.Error);
                throw new ArgumentNullException(FILE_NAME_IS_EMPTY);
            }

            fileContent.ThrowIfNull();

            // Empty content is accepted and only logged as a warning; null content throws.
            if (fileContent.Length == 0)
            {
                FILE_CONTENT_IS_EMPTY.ToLog(Level.Warn);
            }

            FileName = fileName;
            FileContent = fileContent;
        }

        /// <summary>
        /// The name of the file to be uploaded
        /// </summary>
        public string FileName { get; }
        /// <summary>
        ///  The file content
        /// </summary>
        [LogIgnore]
        public byte[] FileContent { get; }
    }
}
