using System;
using System.IO;

namespace Galvelin.Connect
{
    /// <summary>
    /// File name and extension helpers for transaction files and validation reports.
    /// </summary>
    public static class FileExtension
    {
        /// <summary>
        /// Takes an extension (".zip", "zip") or a file name; anything unknown gives None.
        /// </summary>
        public static FileExtensionType GetFileExtensionType(this string fileNameOrExtension)
        {
            if (string.IsNullOrWhiteSpace(fileNameOrExtension))
            {
                return FileExtensionType.None;
            }

            var extension = Path.GetExtension(fileNameOrExtension);
            if (string.IsNullOrEmpty(extension))
            {
                extension = fileNameOrExtension;
            }

            FileExtensionType result;
            if (!Enum.TryParse(extension.Trim().TrimStart('.'), true, out result) || !Enum.IsDefined(typeof(FileExtensionType), result))
            {
                return FileExtensionType.None;
            }

            return result;
        }

        /// <summary>
        /// Replaces the extension of the name with the one of the type (a name without one gets it).
        /// </summary>
        public static string GetFileNameWithExtension(string fileName, FileExtensionType fileExtensionType)
        {
            if (fileName == null)
            {
                return null;
            }

            return Path.ChangeExtension(fileName, GetExtension(fileExtensionType));
        }

        public static string GetCsvFileName(this string fileName)
        {
            return fileName + GetExtension(FileExtensionType.Csv);
        }

        public static string GetZipFileName(this string fileName)
        {
            return fileName + GetExtension(FileExtensionType.Zip);
        }

        /// <summary>
        /// Filter text for the file dialogs, e.g. "CSV files (*.csv)|*.csv".
        /// </summary>
        public static string GetFileFilter(FileExtensionType fileExtensionType)
        {
            var extension = GetExtension(fileExtensionType);
            if (string.IsNullOrEmpty(extension))
            {
                return "All files (*.*)|*.*";
            }

            return string.Format("{0} files (*{1})|*{1}", extension.TrimStart('.').ToUpperInvariant(), extension);
        }

        private static string GetExtension(FileExtensionType fileExtensionType)
        {
            switch (fileExtensionType)
            {
                case FileExtensionType.Xml:
                    return ".xml";
                case FileExtensionType.Zip:
                    return ".zip";
                case FileExtensionType.Csv:
                    return ".csv";
                case FileExtensionType.PDF:
                    return ".pdf";
                case FileExtensionType.GZip:
                    return ".gz";
                default:
                    return string.Empty;
            }
        }
    }
}
