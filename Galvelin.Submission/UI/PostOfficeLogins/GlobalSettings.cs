/*
 * Lazily loads the connectivity settings file once per process and shares that repository across
 * threads, upgrading version-1 storage before publishing it.
 */
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Settings.Storage;
using System;

namespace Galvelin.Submission.UI.PostOfficeLogins {

    public static class GlobalSettings {
        private static readonly object _locker = new object();
        /// <summary>
        /// volatile makes the fully initialised repository visible to threads that skip the lock in
        /// the double-checked read.
        /// </summary>
        private static volatile IFileRepository _connectivitySettingsRepository;

        public static bool IsKsaVersion {
            get { return global::Galvelin.Submission.AppSettings.Settings.Default.IsKsaVersion; }
        }

        public static IFileRepository ConnectivitySettingsRepository {
            get {
                if (_connectivitySettingsRepository == null) {
                    lock (_locker) {
                        if (_connectivitySettingsRepository == null) {
                            IFileRepository repository = new ConnectivitySettingsFileRepository();
                            repository.ReadFromRepository();

                            if(repository.IsNewVersion()) {
                                if(repository.Storage.Version < 2) {
                                    //this called to patch settings data file version from 1.0 to current version
                                    repository.PatchStorageVersion();
                                    // Rereading after the patch makes the cached repository
                                    // reflect the upgraded file rather than the data loaded before
                                    // patching.
                                    repository.ReadFromRepository();
                                }
                            }

                            // Assigned only after reading and patching finish, so no caller sees a
                            // half-prepared repository.
                            _connectivitySettingsRepository = repository;
                        }
                    }
                }

                return _connectivitySettingsRepository;
            }
        }
    }
}
