/*
 * Copies files on the local file system and checks whether they exist. Copy skips empty names with
 * a warning, creates the destination folder and overwrites any existing target. It logs any other
 * failure and then rethrows it.
 */
using System;
using System.IO;
using Galvelin.Common.Templates;
using Galvelin.Connectivity.Common.Extensions;
using log4net.Core;

namespace Galvelin.Connectivity.Common.Services
{
    public class FileProvider : IFileProvider
    {

        public void Copy(string originFileName, string destinationFileName)
        {
            if (originFileName.IsNullOrEmpty() || destinationFileName.IsNullOrEmpty())
            {
                $"It is not possible to copy {originFileName} to {destinationFileName}".ToLog(Level.Warn);
                return;
            }

            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(destinationFileName) ?? "");
                File.Copy(originFileName, destinationFileName, true);
            }
            catch (Exception ex)
            {
                $"Unexpected error when copy {originFileName} to {destinationFileName}. Stack: {ex}".ToLog(Level.Error);
                // A bare throw keeps the original stack trace for callers.
                throw;
            }
        }

        /// <summary>
        /// File.Exists returns false for missing, invalid or inaccessible paths instead of
        /// throwing.
        /// </summary>
        public bool Exists(string fileName)
            => File.Exists(fileName);
    }
}
