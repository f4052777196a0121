/*
 * Attaches files from disk to claims and their activities. Single files named in worksheet cells
 * are checked and attached, and a validation error is recorded when a check fails. Whole folders
 * can also be scanned, and files named after claim IDs are matched to claims. Activity files
 * become base64 observations built by the observation manager, while resubmission files are stored
 * as raw bytes on the claim's resubmission. The folder scans look in parentDir and its Attachments
 * subfolder, and files whose names contain "resubmission" go only to the resubmission scan.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galvelin.Common.Primitives;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Transactions;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission.Helper
{
    public class AttachmentHelper
    {
        /// <summary>
        /// An empty file value does nothing. A file name that can't be parsed or a file that can't
        /// be found records the 503 error, and a non-PDF extension records the 506 error. On
        /// success the file's raw bytes are set as the claim's resubmission attachment.
        /// </summary>
        public static void AddClaimResubmissionAttachment(RootObject claim, string worksheet, string column, string file, string excelFileName, string parentDir, IValidationErrorsRepository errors)
        {
            if (file.IsNullOrEmpty())
            {
                return;
            }

            var onlyFilename = file;
            // onlyFilename starts as the full cell value and is passed by ref, so error messages
            // and the attachment use whatever GetFilenameParts leaves in it.
            if (!FileHelper.GetFilenameParts(ref onlyFilename, out var extension))
            {
                errors.AddResubmissionAttachment503(excelFileName, claim.Id.Value, onlyFilename, worksheet, column);
                return;
            }

            // The comparison is exact, so only an extension given as "PDF" passes.
            if (extension != "PDF")
            {
                errors.AddResubmissionAttachmentExt506(excelFileName, claim.Id.Value, onlyFilename, worksheet, column);
                return;
            }

            var finalFilePath = FileHelper.FindAttachmentFilePath(file, parentDir);
            if (finalFilePath.IsNullOrEmpty())
            {
                errors.AddResubmissionAttachment503(excelFileName, claim.Id.Value, onlyFilename, worksheet, column);
                return;
            }

            var attachment = new Attachment(File.ReadAllBytes(finalFilePath), onlyFilename);

            // The attachment gets a null source, and any attachment already set on the
            // resubmission is overwritten.
            claim.Resubmission.Attachment = new Sourceable<string, Attachment>(null, attachment);
        }

        /// <summary>
        /// Runs the same checks as the resubmission case, but records the 502 and 505 errors and
        /// takes the allowed extensions from FileHelper. The file is base64-encoded and handed to
        /// the observation manager, and a null observation is not added.
        /// </summary>
        public static void AddActivityAttachment(Activity activity, string claimId, string worksheet, string column, string file, string excelFileName, string parentDir, IObservationManager observationManager, SubTransactionTypeEnum transactionType, IValidationErrorsRepository errors)
        {
            if (activity == null || file.IsNullOrEmpty())
            {
                return;
            }

            var onlyFilename = file;
            if (!FileHelper.GetFilenameParts(ref onlyFilename, out var extension))
            {
                errors.AddActivityAttachment502(excelFileName, claimId, activity.Id.Value, onlyFilename, worksheet, column);
                return;
            }
            if (!FileHelper.CheckAttachmentFileExtension(extension))
            {
                errors.AddActivityAttachmentExt505(excelFileName, claimId, activity.Id.Value, onlyFilename, extension, worksheet, column);
                return;
            }

            var finalFilePath = FileHelper.FindAttachmentFilePath(file, parentDir);
            if (finalFilePath.IsNullOrEmpty())
            {
                errors.AddActivityAttachment502(excelFileName, claimId, activity.Id.Value, onlyFilename, worksheet, column);
                return;
            }

            var attachment = Convert.ToBase64String(File.ReadAllBytes(finalFilePath));

            var observation = observationManager.CreateFileObservation(extension, attachment, onlyFilename, transactionType);
            if (observation != null)
            {
                activity.AddObservation(observation);
            }
        }

        /// <summary>
        /// Only DOH and OBTATIA claim submissions are handled; other types do nothing. Files named
        /// "&lt;claimId&gt;.&lt;id&gt;.&lt;ext&gt;" in parentDir and its Attachments folder go to
        /// the last activity of the matching claim.
        /// </summary>
        public static void FindAttachments(IList<PostOfficeTransaction> transactions, IObservationManager observationManager, SubTransactionTypeEnum transactionType, string parentDir)
        {
            if (transactions.IsNullOrEmpty() || parentDir.IsNullOrEmpty())
            {
                return;
            }

            switch (transactionType)
            {
                case SubTransactionTypeEnum.DohClaimSubmission:
                case SubTransactionTypeEnum.ObtatiaClaimSubmission:
                    var files = new List<FileInfo>();
                    var extensions = new List<string>
                    {
                        "*.*.jpg",
                        "*.*.jpeg",
                        "*.*.pdf"
                    };

                    var dir = new DirectoryInfo(parentDir);
                    foreach (var ext in extensions)
                    {
                        // The three patterns are searched one after another, so results come as
                        // jpg files, then jpeg, then pdf, and the Attachments folder follows in
                        // the same order.
                        files.AddRange(dir.GetFiles(ext).ToList());
                    }
                    
                    if (Directory.Exists(Path.Combine(parentDir, "Attachments")))
                    {
                        dir = new DirectoryInfo(Path.Combine(parentDir, "Attachments"));
                        foreach (var ext in extensions)
                        {
                            files.AddRange(dir.GetFiles(ext).ToList());
                        }
                    }

                    // Stepping i back after Remove makes sure the element that shifts into the
                    // removed slot is still checked.
                    for (var i = 0; i < files.Count; i++)
                    {
                        var item = files[i];
                        if (item.Name.ToUpper().Contains("RESUBMISSION"))
                        {
                            files.Remove(item);
                            i--;
                        }
                    }

                    foreach (var f in files)
                    {
                        // The name "C1.2.pdf" gives claim ID "C1", id "2" and extension "PDF", so
                        // the observation file name becomes "C1.2.PDF".
                        var nameParts = f.Name.Split('.');
                        var claimId = nameParts[0].Trim().ToUpper();
                        var id = nameParts[1].Trim();

                        var extension = Path.GetExtension(f.Name).ToUpper().Remove(0, 1);

                        // Files whose leading part matches no claim ID are ignored; the match
                        // ignores case because both sides are uppercased.
                        var claim = FindClaim(transactions, claimId);
                        if (claim != null)
                        {
                            var attachment = Convert.ToBase64String(File.ReadAllBytes(f.FullName));
                            var fileName = $"{claimId}.{id}.{extension}";
                            
                            // Every matched file goes to the claim's last activity. If there are
                            // no activities, activity is null, nothing is looked up, and the
                            // created observation is dropped.
                            var activity = claim.Activities.LastOrDefault();
                            Observation observation = null;

                            // An existing attachment observation with the same file name is kept
                            // and the file is skipped, so a file found in both folders, or scanned
                            // twice, adds only one observation.
                            switch (transactionType)
                            {
                                case SubTransactionTypeEnum.DohClaimSubmission:
                                    observation = activity?.Observations.Cast<DohObservation>().FirstOrDefault(x =>
                                        x.Type.Value == DohObservationTypeEnum.AttachmentAsBinaryDataWithBase64 &&
                                        x.ValueType.Value == fileName);

                                    break;

                                case SubTransactionTypeEnum.ObtatiaClaimSubmission:
                                    observation = activity?.Observations.Cast<ObtatiaObservation>().FirstOrDefault(x =>
                                        x.Type.Value == ObtatiaObservationTypeEnum.AttachmentAsBinaryDataWithBase64 &&
                                        x.ValueType.Value == fileName);

                                    break;
                            }


                            if (observation != null)
                            {
                                continue;
                            }

                            observation = observationManager.CreateFileObservation(extension, attachment, fileName, transactionType);
                            if (observation != null)
                            {
                                activity?.AddObservation(observation);
                            }
                        }
                    }

                    break;
            }
        }
        
        public static void FindResubmissionAttachments(IList<PostOfficeTransaction> transactions, string parentDir)
        {
            if (transactions.IsNullOrEmpty() || parentDir.IsNullOrEmpty())
            {
                return;
            }

            var files = new List<FileInfo>();
            // Matches PDFs whose name contains "resubmission" after the first dot, such as
            // "C1.resubmission.pdf"; the claim ID is the part before the first dot.
            var extension = "*.*resubmission*.pdf";

            var dir = new DirectoryInfo(parentDir);
            files.AddRange(dir.GetFiles(extension).ToList());

            if (Directory.Exists(Path.Combine(parentDir, "Attachments")))
            {
                dir = new DirectoryInfo(Path.Combine(parentDir, "Attachments"));
                files.AddRange(dir.GetFiles(extension).ToList());
            }

            foreach (var f in files)
            {
                var fileName = f.Name.Split('.')[0].Trim().ToUpper();

                var claim = FindClaim(transactions, fileName);
                // Claims without a resubmission are skipped. An attachment that is already
                // present, from AddClaimResubmissionAttachment or from an earlier file in this
                // loop, is never replaced.
                if (claim?.Resubmission == null)
                {
                    continue;
                }
                if (claim.Resubmission.Attachment.Value != null)
                {
                    continue;
                }
                
                var attachment = File.ReadAllBytes(f.FullName);
                // Unlike the single-file path, the stored name is the full file name including its
                // extension.
                claim.Resubmission.Attachment = new Sourceable<string, Attachment>(null, new Attachment(attachment, f.Name));
            }
        }

        /// <summary>
        /// Searches transactions in order and returns the first claim whose uppercased ID equals
        /// claimId. claimId must already be uppercase to match, and null transactions are skipped.
        /// </summary>
        private static RootObject FindClaim(IEnumerable<PostOfficeTransaction> transactions, string claimId)
        {
            foreach (var transaction in transactions)
            {
                var claim = transaction?.RootObjects.FirstOrDefault(x => x.Id.Value.ToUpper() == claimId);
                if (claim != null)
                {
                    return claim;
                }
            }
            return null;
        }
    }
}
