/*
 * Handles the folders around a submission run: it remembers the last opened folder in persisted
 * application settings, derives, creates and removes an output folder, opens folders in the shell,
 * and writes generated transaction files to disk. SaveTransactions builds its output path from the
 * remembered LastOpenFolder rather than from GetOutputDirectory, so RememberLastOpenedDirectory
 * must have run for the input file first. File-system failures in the create, remove and save
 * methods surface as SubmissionException.
 */
using System;
using System.IO;
using System.Threading;
using Galvelin.Common.Templates;
using Galvelin.Submission.Exceptions;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.Repositories.Interfaces;

namespace Galvelin.Submission.Services
{
    using AppSettings = Galvelin.Submission.AppSettings.Settings;
    public class FileFolderService : IFileFolderService
    {
        public void RememberLastOpenedDirectory(string fileName)
        {
            // Only the directory part is stored. Save persists it so that GetLastOpenDirectory can
            // return it in a later session.
            var path = Path.GetDirectoryName(fileName);

            AppSettings.Default.LastOpenFolder = path;
            AppSettings.Default.Save();
        }

        public string GetLastOpenDirectory()
        {
            // Returns null both when nothing was stored and when the stored folder has since been
            // deleted, so callers get either an existing directory or null.
            if (!AppSettings.Default.LastOpenFolder.IsNullOrEmpty() && Directory.Exists(AppSettings.Default.LastOpenFolder))
            {
                return AppSettings.Default.LastOpenFolder;
            }

            return null;
        }

        public string GetOutputDirectory(string fileName)
        {
            // Example: for C:\data\claims.xlsx this yields C:\data joined with the OutputSubFolder
            // resource. A bare file name or a root path gives an empty or null directory, and the
            // method returns null.
            var path = Path.GetDirectoryName(fileName);

            if (!path.IsNullOrEmpty())
            {
                return Path.Combine(path, GlobalResources.OutputSubFolder);
            }

            return null;
        }

        public void RemoveOutputDirectory(string outputDirectory)
        {
            try
            {
                if (!Directory.Exists(outputDirectory))
                {
                    return;
                }

                Directory.Delete(outputDirectory, true);
                Thread.Sleep(100);
            }
            catch (Exception exception)
            {
                // Only the message is carried over, so the original exception and its stack are
                // not kept as an inner exception.
                throw new SubmissionException(exception.Message);
            }
        }

        public void CreateOutputDirectory(string outputDirectory)
        {
            try
            {
                // Returning early on an existing folder makes repeated calls harmless.
                if (Directory.Exists(outputDirectory))
                {
                    return;
                }
                Directory.CreateDirectory(outputDirectory);
            }
            catch (Exception exception)
            {
                throw new SubmissionException("Output folder does not created", exception);
            }
        }

        public bool OpenLogDirectory()
        {
            // The log folder has a fixed location under the shared Documents folder. When it does
            // not exist yet, false is returned instead of starting a process.
            var logDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "Galvelin", "Submission", "Log");
            if (!Directory.Exists(logDirectory))
            {
                return false;
            }

            System.Diagnostics.Process.Start(logDirectory);
            return true;
        }

        public bool OpenDirectory(string outputDirectory)
        {
            if (!Directory.Exists(outputDirectory))
            {
                return false;
            }

            System.Diagnostics.Process.Start(outputDirectory);
            return true;
        }

        public void SaveTransactions(ITransactionsRepository transactionsRepository, IValidationErrorsRepository validationErrors)
        {
            try
            {
                if (transactionsRepository == null || transactionsRepository.Transactions.IsNullOrEmpty())
                {
                    return;
                }

                // The folder is Output under the remembered LastOpenFolder. The existence check
                // after creation turns a missing folder into a SubmissionException, which the
                // catch below wraps again with the save message.
                var outputDirectory = Path.Combine(AppSettings.Default.LastOpenFolder, "Output");
                CreateOutputDirectory(outputDirectory);

                if (!Directory.Exists(outputDirectory))
                {
                    throw new SubmissionException("Output directory not found");
                }

                // Files are written group by group. Transactions whose content is null are
                // skipped, and WriteAllBytes overwrites any existing file of the same name.
                foreach (var group in transactionsRepository.Groups)
                {
                    foreach (var transaction in group.Transactions)
                    {
                        if (transaction.TransactionFileContent != null)
                        {
                            // The lookup uses the name before the prefix is added. The prefixed
                            // name then stays on the transaction, so later code sees names
                            // starting with Incomplete.
                            if (validationErrors.CheckPresent(transaction.TransactionFileName))
                            {
                                transaction.TransactionFileName = "Incomplete. " + transaction.TransactionFileName;
                            }
                            File.WriteAllBytes(Path.Combine(outputDirectory, transaction.TransactionFileName), transaction.TransactionFileContent);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw new SubmissionException("Save transactions exception", exception);
            }
        }
    }
}
