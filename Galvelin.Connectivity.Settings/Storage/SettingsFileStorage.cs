/*
 * Exposes the values of the shared Settings.Default object as an IFileStorage: the version, the
 * debug flag, the thread count and five settings sections held as JSON strings. Every property
 * reads or writes Settings.Default directly, so all instances share one state. ReadFromStorage and
 * SaveToStorage call Reload and Save on that same object. The file location and locality come from
 * the first registered provider.
 */
using Galvelin.Common.Settings;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Settings.Exceptions;
using Galvelin.Connectivity.Settings.Storage.Providers;
using log4net.Core;

namespace Galvelin.Connectivity.Settings.Storage
{
    /// <summary>
    /// Instance of a settings storage.
    /// Gets and sets values from/in appropriate file storage using .Net Settings methods.
    /// </summary>
    /// <inheritdoc cref="IFileStorage" />
    internal class SettingsFileStorage : IFileStorage
    {
        /// <inheritdoc cref="IFileStorage.FileName" />
        public string FileName
        {
            get
            {
                // Only the first provider is consulted, because the loop returns on its first
                // pass. With no providers the path is an empty string.
                foreach (FileStorageSettingsProvider setting in Settings.Default.Providers)
                {
                    return setting.ApplicationSettingsFilePath;
                }
                return string.Empty;
            }
        }

        /// <inheritdoc cref="IFileStorage.IsLocalFile" />
        public bool IsLocalFile
        {
            get
            {
                // Unlike FileName, this property treats having no providers as a fatal error. More
                // than one provider only logs a warning before the first one is used.
                if (Settings.Default.Providers.Count == 0)
                {
                    throw new StorageException("Fatal error: the storage has no providers.");
                }
                if (Settings.Default.Providers.Count > 1)
                {
                    "The storage has more than one provider. It may lead to runtime problems.".ToLog(Level.Warn);
                }
                // The foreach casts the first provider to CustomFileStorageProvider, so a provider
                // of another type throws InvalidCastException. Its IsLocal decides whether a
                // settings file sits next to the assembly.
                foreach (CustomFileStorageProvider setting in Settings.Default.Providers)
                {
                    return setting.IsLocal();
                }
                return false;
            }
        }

        /// <inheritdoc cref="IFileStorage.Version" />
        public int Version
        {
            // The repository compares this value with the settings' Version of 2 to decide on
            // reading and patching.
            get { return Settings.Default.SettingsVersion; }
            set { Settings.Default.SettingsVersion = value; }
        }

        /// <inheritdoc cref="IFileStorage.IsDebug" />
        public bool IsDebug
        {
            get { return Settings.Default.IsDebug; }
            set { Settings.Default.IsDebug = value; }
        }

        /// <inheritdoc cref="IFileStorage.CountOfParallelThread" />
        public int CountOfParallelThread
        {
            get { return Settings.Default.CountOfParallelThreads; }
            set { Settings.Default.CountOfParallelThreads = value; }
        }

        /// <inheritdoc cref="IFileStorage.SearchSettingsJson" />
        public string SearchSettingsJson
        {
            get { return Settings.Default.SearchSettings; }
            set { Settings.Default.SearchSettings = value; }
        }

        /// <inheritdoc cref="IFileStorage.WebServiceSettingsJson" />
        public string WebServiceSettingsJson
        {
            get { return Settings.Default.WebServiceConnection; }
            set { Settings.Default.WebServiceConnection = value; }
        }

        /// <inheritdoc cref="IFileStorage.LoginsSettingsJson" />
        public string LoginsSettingsJson
        {
            get { return Settings.Default.LoginsSettings; }
            set { Settings.Default.LoginsSettings = value; }
        }

        /// <inheritdoc cref="IFileStorage.ProxySettingsJson" />
        public string ProxySettingsJson
        {
            get { return Settings.Default.ProxySettings; }
            set { Settings.Default.ProxySettings = value; }
        }

        /// <inheritdoc cref="IFileStorage.AdditionalSettingsJson" />
        public string AdditionalSettingsJson
        {
            get { return Settings.Default.AdditionalSettings; }
            set { Settings.Default.AdditionalSettings = value; }
        }

        /// <inheritdoc cref="IFileStorage.ReadFromStorage" />
        public void ReadFromStorage()
        {
            Settings.Default.Reload();
        }

        /// <inheritdoc cref="IStorage.SaveToStorage" />
        public void SaveToStorage()
        {
            // Saves whatever Settings.Default currently holds, including values set through these
            // properties or merged in by the repository.
            Settings.Default.Save();
        }

    }
}
