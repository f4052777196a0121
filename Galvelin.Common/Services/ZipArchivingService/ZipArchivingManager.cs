/*
 * Compresses byte arrays into an in-memory zip archive with SharpZipLib and extracts the first
 * entry again. The two ZipContent overloads write one entry, or one entry per ZipArchiveEntity, at
 * maximum compression with Zip64 off and a local-time stamp. UnzipContent returns only the first
 * entry's bytes and name. Input and output are held wholly in memory.
 */
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Galvelin.Common.Services.ZipArchivingService
{
    public class ZipArchivingManager
    {
        #region - Public Methods -

        public static byte[] ZipContent(byte[] content, string entityName)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var zOutputStream = new ZipOutputStream(memoryStream))
                {
                    // Level 9 is the strongest deflate compression.
                    zOutputStream.SetLevel(9);
                    zOutputStream.UseZip64 = UseZip64.Off; //can help with opening large archives in WinRAR

                    var buffer = new byte[4096];
                    var entry = new ZipEntry(entityName);
                    entry.DateTime = System.DateTime.Now;
                    zOutputStream.PutNextEntry(entry);

                    using (var inputStream = new MemoryStream(content))
                    {
                        int readedContentBytesCount;
                        do
                        {
                            // The copy moves 4096 bytes at a time. The last Read returns 0, writes
                            // nothing and ends the loop, so empty content gives an empty entry.
                            readedContentBytesCount = inputStream.Read(buffer, 0, buffer.Length);
                            zOutputStream.Write(buffer, 0, readedContentBytesCount);
                        } 
                        while (readedContentBytesCount > 0);
                    }

                    // CloseEntry flushes the entry's compressed data and writes its sizes before
                    // the archive is closed.
                    zOutputStream.CloseEntry();
                    zOutputStream.IsStreamOwner = false; //DeflaterOutputStreamm can close stream and MemoryStream will be without bytes
                    zOutputStream.Close();

                    // Close wrote the central directory, so ToArray is read after it to get a
                    // complete archive.
                    return memoryStream.ToArray();
                }
            }
        }

        public static byte[] ZipContent(List<ZipArchiveEntity> zipArchiveEntities)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var zOutputStream = new ZipOutputStream(memoryStream))
                {
                    zOutputStream.SetLevel(9);
                    zOutputStream.UseZip64 = UseZip64.Off; //can help with opening large archives in WinRAR

                    foreach (var zipArchivesEntity in zipArchiveEntities)
                    {
                        var buffer = new byte[4096];
                        var entry = new ZipEntry(zipArchivesEntity.EntityName);
                        entry.DateTime = System.DateTime.Now;
                        // PutNextEntry closes any open entry itself, so only the last entry needs
                        // the explicit CloseEntry below.
                        zOutputStream.PutNextEntry(entry);

                        using (var inputStream = new MemoryStream(zipArchivesEntity.Content))
                        {
                            int readedContentBytesCount;
                            do
                            {
                                readedContentBytesCount = inputStream.Read(buffer, 0, buffer.Length);
                                zOutputStream.Write(buffer, 0, readedContentBytesCount);
                            }
                            while (readedContentBytesCount > 0);
                        }
                    }

                    // With an empty list no entry is open, so CloseEntry is skipped and an archive
                    // with no entries is produced.
                    if (zipArchiveEntities.Count > 0)
                    {
                        zOutputStream.CloseEntry();
                    }
                    zOutputStream.IsStreamOwner = false; //DeflaterOutputStreamm can close stream and MemoryStream will be without bytes
                    zOutputStream.Close();

                    return memoryStream.ToArray();
                }
            }
        }

        public static byte[] UnzipContent(byte[] zippedArchive, out string originalFileName)
        {
            using (var memoryStream = new MemoryStream(zippedArchive))
            {
                using (var zipInputStream = new ZipInputStream(memoryStream))
                {
                    ZipEntry zipEntry;
                    //there is only 1 entry in zippedArchive by default
                    while ((zipEntry = zipInputStream.GetNextEntry()) != null)
                    {
                        // The return inside the loop means only the first entry is read, and its
                        // name becomes originalFileName.
                        originalFileName = zipEntry.Name;

                        using (var fileSystemMemoryStream = new MemoryStream())
                        {
                            var data = new byte[2048];
                            while (true)
                            {
                                // Read returns 0 at the end of the current entry, which ends the
                                // copy.
                                int size = zipInputStream.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    fileSystemMemoryStream.Write(data, 0, size);
                                    continue;
                                }

                                break;
                            }

                            return fileSystemMemoryStream.ToArray();
                        }
                    }
                }
            }

            // This is reached only when the archive has no entries, and then both outputs are
            // null.
            originalFileName = null;
            return null;
        }

        public static byte[] UnzipContent(byte[] zippedArchive)
        {
            string originalFileName;
            // The entry name is read and then dropped; only the first entry's bytes are returned.
            return UnzipContent(zippedArchive, out originalFileName);
        }

        #endregion //- Public Methods -
    }
}
