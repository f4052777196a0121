/*
 * Loads, saves, version-patches and restores the connectivity settings by pairing one file storage
 * with an IConnectivitySettings object. A converter turns the storage into settings and back. A
 * backup manager copies the file before patching, or copies a backup into the assembly folder.
 * Until ReadFromRepository runs, the settings hold the constructor's defaults rather than the
 * file's values. The version checks compare the settings' Version with Storage.Version.
 */
using Galvelin.Common.Extensions;
using Galvelin.Connectivity.Common;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Common.Services;
using Galvelin.Connectivity.Settings.Converters;
using Galvelin.Connectivity.Settings.Exceptions;
using Galvelin.Connectivity.Settings.Extensions;
using Galvelin.Connectivity.Settings.Services;
using Galvelin.Connectivity.Settings.Storage;
using Galvelin.Connectivity.Settings.Storage.Factories;
using Galvelin.Common.Templates;
using System;
using log4net.Core;

namespace Galvelin.Connectivity.Settings
{
    public class ConnectivitySettingsFileRepository : 
        IFileRepository, 
        IStorageRepository<IFileStorage>,
        ISettingsRepository
    {

        #region fields section

        private ISettingsConverter<IFileStorage> _settingsConverter;
        private IBackupManager _backupManager;

        #endregion fields section

        #region constructors section

        public ConnectivitySettingsFileRepository() : this(new SettingsFileStorage())
        {
        }

        public ConnectivitySettingsFileRepository(IFileStorage storage)
        {
            // A null storage is rejected at once, because every other member dereferences Storage
            // without checking.
            storage.ThrowIfNull(nameof(storage), "Storage object is null. Settings repository cannot have the storage as null.");
            ConnectivitySettings = new ConnectivitySettings();
            Storage = storage;
            _settingsConverter = new SettingsFileStorageConverter();
            _backupManager = new ConnectivitySettingsBackupManager();
        }

        #endregion constructors section

        #region methods section

        /// <summary>
        /// Both setters return the repository for chaining and swap a null argument for the default
        /// implementation, so neither field is ever null.
        /// </summary>
        public ConnectivitySettingsFileRepository SetConverter(ISettingsConverter<IFileStorage> converter)
        {
            _settingsConverter = converter ?? new SettingsFileStorageConverter();
            return this;
        }

        public ConnectivitySettingsFileRepository SetBackupManager(IBackupManager backupManager)
        {
            _backupManager = backupManager ?? new ConnectivitySettingsBackupManager();
            return this;
        }

        #endregion methods section

        #region repository implementation section

        public IConnectivitySettings ConnectivitySettings { get; private set; }

        public IFileStorage Storage { get; private set; }

        public void ReadFromRepository()
        {
            Storage.ReadFromStorage();
            // The check runs after the reload so that it sees the file's version. For example, a
            // file at version 3 throws before the converter runs, which leaves the previous
            // ConnectivitySettings in place.
            if (Storage.Version > 2)
            {
                throw new NewerStorageVersionException("The storage has newer version of settings. The application has to be updated.");
            }
            ConnectivitySettings = _settingsConverter.Convert(Storage);
        }

        public void SaveToRepository()
        {
            // create storage with the connectivity settings object
            var storageToSave = _settingsConverter.Convert(ConnectivitySettings, Storage.Version);

            // The settings are always converted, but only a version-2 storage receives the
            // converted JSON through Merge. For any other version storageToSave is discarded, and
            // Storage is saved with whatever it already holds.
            if (Storage.Version == 2)
            {
                // because the repository partly uses a mechanism similar to 'lazy load' we have to sync
                // the local storage object with data from the connectivity settings object.
                Storage.Merge(storageToSave);
            }
            Storage.SaveToStorage();
        }

        public void PatchStorageVersion()
        {
            // The checks run in this order: equal versions return quietly, a newer storage or a
            // local file throws, and only after that is a backup taken.
            if (Storage.Version == ConnectivitySettings.Version)
            {
                "The storage is the last supported version.".ToLog(Level.Debug);
                return;
            }
            if (!IsNewVersion())
            {
                "The storage file version is greater than framework's supported version. ".ToLog(Level.Error);
                throw new PatchException("Unexpected exception: cannot to patch Storage version as it greater than expected.");
            }
            if (Storage.IsLocalFile)
            {
                "The storage is a local file. Cannot patch local files.".ToLog(Level.Error);
                throw new PatchException("The connectivity file settings is a local file. Cannot patch local files.");
            }
            if (Storage.Version > ConnectivitySettings.Version)
            {
                $"Version could not be patched in the direct {Storage.Version} -> {ConnectivitySettings.Version}"
                    .ToLog(Level.Error);
                throw new PatchException("Connectivity storage version could not to be patched because " +
                                         "it greater than the current supported version of the connectivity framework.");
            }

            // MakeBackup returns the backup path, or null or empty on failure, so the storage is
            // never replaced before a copy exists. For example, a storage at version 1 is copied
            // under backup\1 next to the settings file.
            if (_backupManager.MakeBackup(Storage).IsNullOrEmpty())
            {
                throw new StorageException("Error while making backup of Connectivity settings file. See log for detailed information.");
            }
            // Storage is replaced by a new storage built from the current settings at version 2,
            // which is then saved. After this the repository no longer references the old storage
            // object.
            Storage = _settingsConverter.Convert(ConnectivitySettings, 2);
            Storage.SaveToStorage();
        }

        public void CopySettingsFromBackupToLocalFolder()
        {
            if (Storage.IsLocalFile)
            {
                "Cannot copy backup settings file to local directory because it already has a local settings file.".ToLog(Level.Warn);
                throw new CopyStorageException("Could not copy the storage file to the local directory as it already has a local settings file.");
            }
            // When the settings are ahead of the storage, the copy is refused.
            if (IsNewVersion())
            {
                throw new CopyStorageException("The connectivity settings version greater than last storage version. " +
                                                "The copy operation of the backup storage file could not be processed.");
            }
            // The backup manager locates the version-2 backup by itself, which is why Storage is
            // not passed.
            _backupManager.CopyBackupFileToLocalDir();
        }

        #endregion

        #region helper methods section

        public bool IsNewVersion()
        {
            // True only when the storage is older than the settings, and equal versions give
            // false. For example, settings 2 with storage 1 gives true.
            return ConnectivitySettings.Version > Storage.Version;
        }

        #endregion helper methods section
    }
}
