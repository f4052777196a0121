/*
 * Copies the connectivity settings file into a backup folder named by version, and copies the
 * version-2 backup back into the assembly's directory. All existence checks and copies go through
 * an IFileProvider, which a caller can supply and which otherwise defaults to FileProvider.
 */
using System;
using System.IO;
using Galvelin.Common.Templates;
using Galvelin.Connectivity.Common;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Common.Services;
using Galvelin.Connectivity.Settings.Exceptions;
using Galvelin.Connectivity.Settings.Storage;
using Galvelin.Connectivity.Settings.Storage.Providers;
using log4net.Core;

namespace Galvelin.Connectivity.Settings.Services
{
    public class ConnectivitySettingsBackupManager : IBackupManager
    {
        public static readonly string BACKUP_FOLDER = "backup";

        private readonly IFileProvider _fileProvider;

        public ConnectivitySettingsBackupManager(IFileProvider fileProvider = null)
        {
            _fileProvider = fileProvider ?? new FileProvider();
        }

        public string MakeBackup(IFileStorage storage)
        {
            // A null storage or an empty file name returns null, which the repository treats as
            // failure. A local file or a missing file throws instead.
            if (storage == null)
            {
                "File storage is not set. Backup logic cannot find file name to proceed.".ToLog(Level.Error);
                return null;
            }
            if (storage.IsLocalFile)
            {
                throw new ConnectivitySettingsException("Could not make backup for the local connectivity settings.");
            }

            var fileName = storage.FileName;
            $"Settings file name is '{fileName}'".ToLog(Level.Debug);

            if (fileName.IsNullOrEmpty())
            {
                "Connectivity settings file name is empty".ToLog(Level.Error);
                return null;
            }

            if (!_fileProvider.Exists(fileName))
            {
                $"File name {fileName} does not exist.".ToLog(Level.Error);
                throw new SettingsFileNotFoundException("Connectivity settings file does not exists in the public directory.");
            }

            // GetDirectoryName can return null, for example for a root path, and the fallback
            // keeps Path.Combine from receiving null.
            var directory = Path.GetDirectoryName(fileName) ?? "";
            var name = Path.GetFileName(fileName);

            var version = storage.Version.ToString();

            // The backup goes beside the settings file under backup\<version>. For example,
            // dir\app.settings at version 1 becomes dir\backup\1\app.settings.
            var backupFullName = Path.Combine(directory, BACKUP_FOLDER, version, name);

            $"Backup '{fileName}' to '{backupFullName}'".ToLog(Level.Info);

            _fileProvider.Copy(fileName, backupFullName);

            return backupFullName;
        }

        public void CopyBackupFileToLocalDir()
        {
            // The paths come from a new CustomFileStorageProvider, not from a storage. The source
            // is PublicAppDirectory\backup\2\<settings file name>, and the target is the same name
            // in LocalAppDirectory, the assembly's folder.
            var provider = new CustomFileStorageProvider();
            var publicDirectory = provider.PublicAppDirectory;
            var name = Path.GetFileName(provider.ApplicationSettingsFilePath);

            var backupFile = Path.Combine(publicDirectory, BACKUP_FOLDER, 2.ToString(), name);

            if (!_fileProvider.Exists(backupFile))
            {
                throw new SettingsFileNotFoundException("Backup file for version '2' could not be found.");
            }
            var toLocalDir = Path.Combine(provider.LocalAppDirectory, name);

            $"Trying to copy file '{backupFile}' to {toLocalDir}...".ToLog(Level.Debug);

            _fileProvider.Copy(backupFile, toLocalDir);
        }
    }
}
