#region

using System;
using System.IO;
using Galvelin.Common.Templates;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Resources;

#endregion

namespace Galvelin.Submission.Helper
{
    /// <summary>
    /// File Helper
    /// </summary>
    public class FileHelper
    {
        #region Public methods

        /// <summary>
        /// Gets the zip file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public static string GetZipFileName(string fileName)
        {
            return Path.ChangeExtension(fileName, GlobalResources.FileExtensionZip);
        }

        /// <summary>
        /// Gets the XML file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public static string GetXmlFileName(string fileName)
        {
            return Path.ChangeExtension(fileName, GlobalResources.FileExtensionXml);
        }

        /// <summary>
        /// Gets the file name without extension.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public static string GetFileNameWithoutExtension(string fileName)
        {
            // A null or empty name is returned unchanged rather than raising an error.
            if (fileName.IsNullOrEmpty())
                return fileName;

            // Line breaks are stripped because names read from Excel cells may contain them.
            fileName = fileName.Replace("\n", string.Empty);
            fileName = fileName.Replace("\r", string.Empty);

            return Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// Rewrites fileName as the bare name with an upper-cased extension, so "C:\a\scan.jpg"
        /// becomes "scan.JPG" with the extension "JPG". It returns false and leaves fileName
        /// unchanged when there is no extension.
        /// </summary>
        public static bool GetFilenameParts(ref string fileName, out string fileExtension)
        {
            var fileNameWithoutExt = GetFileNameWithoutExtension(fileName);
            fileExtension = null;
            fileExtension = Path.GetExtension(fileName)?.ToUpper();
            if (fileExtension.IsNullOrEmpty())
                return false;
            // Removes the leading dot that Path.GetExtension includes.
            fileExtension = fileExtension.Remove(0, 1);
            fileName = $"{fileNameWithoutExt}.{fileExtension}";

            return true;
        }

        /// <summary>
        /// The comparison is case sensitive, so it expects the upper-case extension produced by
        /// GetFilenameParts.
        /// </summary>
        public static bool CheckAttachmentFileExtension(string fileExt)
        {
            return fileExt == "JPG" || fileExt == "JPEG" || fileExt == "PDF";
        }

        /// <summary>
        /// Gets the attachment file path.
        /// </summary>
        /// <param name="file">
        /// File to process.
        /// </param>
        /// <param name="parentDir">
        /// The Excel-file parent dir.
        /// </param>
        /// <example>
        /// We must try the following variants:
        /// 1. We must consider a collision impossible.
        ///
        /// D:\e-Claim<br></br>
        /// ├ Input.xlsx<br></br>
        /// ├ 1234567890.jpg<br></br>
        /// ├ abcABC9.jpg<br></br>
        /// ├ ClaimMed.xlsx<br></br>
        /// ├ DentalXRays.bmp<br></br>
        /// ├ DischargeSummary.pdf<br></br>
        /// └ Output<br></br>
        /// .
        /// FIND D:\e-Claim\1234567890.jpg
        /// FIND D:\e-Claim\abcABC9.jpg
        /// FIND D:\e-Claim\ClaimMed.xlsx
        /// FIND D:\e-Claim\DentalXRays.bmp
        /// FIND D:\e-Claim\DischargeSummary.pdf
        /// .
        /// 2. All files are stored in the Excel-file parent dir.
        ///
        /// D:\e-Claim<br></br>
        /// ├ Attachments<br></br>
        /// |   ├ 1234567890.jpg<br></br>
        /// |   ├ abcABC9.jpg<br></br>
        /// |   ├ CBAcba0.pdf<br></br>
        /// ├ Input.xlsx<br></br>
        /// ├ ClaimMed.xlsx<br></br>
        /// └ Output<br></br>
        /// .
        /// FIND D:\e-Claim\1234567890.jpg
        /// FIND D:\e-Claim\abcABC9.jpg
        /// FIND D:\e-Claim\ClaimMed.xlsx
        /// FIND D:\e-Claim\Attachments\1234567890.jpg
        /// FIND D:\e-Claim\Attachments\abcABC9.jpg
        /// FIND D:\e-Claim\Attachments\CBAcba0.pdf
        /// .
        /// 3. All files are exactly where they are specified in the Excel-file.
        ///
        /// D:\e-Claim<br></br>
        /// ├ Biologic Tests<br></br>
        /// |   ├ CT-Urology.vcf<br></br>
        /// ├ DI Scans<br></br>
        /// |   ├ Laсtography.jpg<br></br>
        /// |   ├ MRI.jpg<br></br>
        /// ├ Discharges<br></br>
        /// |   └ NecroticTissue.pdf<br></br>
        /// ├ Input.xlsx<br></br>
        /// ├ ClaimMed.xlsx<br></br>
        /// └ Output<br></br>
        /// .
        /// FIND D:\e-Claim\CT-Urology.vcf
        /// FIND D:\e-Claim\ClaimMed.xlsx
        /// FIND D:\e-Claim\Laсtography.jpg
        /// FIND D:\e-Claim\MRI.jpg
        /// FIND D:\e-Claim\NecroticTissue.pdf
        /// </example>
        public static string FindAttachmentFilePath(string file, string parentDir)
        {
            // Returns the first existing path or null. The search order is the path as written,
            // then the bare file name in parentDir, then in parentDir\Attachments.
            if (file.IsNullOrEmpty())
                return null;

            var path = Path.GetDirectoryName(file);
            var fileName = Path.GetFileName(file);

            if (fileName.IsNullOrEmpty())
                return null;

            var accessibleFile = file;
            // A name with no directory part is never tried against the working directory and
            // always goes to the parentDir search.
            if (path.IsNullOrEmpty() || !(File.Exists(accessibleFile)))
            {
                accessibleFile = Path.Combine(parentDir, fileName);

                if (!File.Exists(accessibleFile))
                {
                    // A missing Attachments folder ends the search with null rather than throwing.
                    accessibleFile = Path.Combine(parentDir, "Attachments") + Path.DirectorySeparatorChar;

                    if (Directory.Exists(accessibleFile))
                    {
                        accessibleFile += fileName;

                        if (!File.Exists(accessibleFile))
                            return null;
                    }
                    else
                        return null;
                }
            }

            return accessibleFile;
        }

        /// <summary>
        /// Gets the output XML file name pattern.
        /// </summary>
        /// <param name="type">The type.</param>
        public static string GetOutputXmlFileNamePattern(SubTransactionTypeEnum type)
        {
            // The claim-submission pattern is shared by DOH, PRIROTIA and OBTATIA claims, and remittance
            // advice shares one pattern across regulators.
            switch (type)
            {
                case SubTransactionTypeEnum.DohClaimSubmission:
                    return OutputXmlFileNameResources.ClaimSubmission;
                case SubTransactionTypeEnum.DohRemittanceAdvice:
                    return OutputXmlFileNameResources.RemittanceAdvice;
                case SubTransactionTypeEnum.DohPersonRegister:
                    return OutputXmlFileNameResources.PersonRegister;
                case SubTransactionTypeEnum.DohClaimSubmissionPrirotia:
                    return OutputXmlFileNameResources.ClaimSubmission;
                case SubTransactionTypeEnum.ObtatiaClaimSubmission:
                    return OutputXmlFileNameResources.ClaimSubmission;
                case SubTransactionTypeEnum.ObtatiaRemittanceAdvice:
                    return OutputXmlFileNameResources.RemittanceAdvice;
                case SubTransactionTypeEnum.ObtatiaMemberRegister:
                    return OutputXmlFileNameResources.MemberRegister;
                case SubTransactionTypeEnum.KsaEncounterSubmission:
                    return OutputXmlFileNameResources.EncounterSubmission;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
        #endregion
    }
}
