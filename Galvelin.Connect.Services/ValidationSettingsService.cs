/*
 * Holds one process-wide ValidationSettings instance, which is created with defaults on first read
 * unless a caller has already set one.
 */
using System;

namespace Galvelin.Connect.Services {
    public static class ValidationSettingsService {

        private static volatile ValidationSettings _settings;
        private static readonly object SyncObject = new object();

        public static ValidationSettings Settings {
            get {
                // The volatile field lets this first check skip the lock once an instance exists.
                // Inside the lock, ?? checks again, so threads racing here still create only one
                // default instance.
                if (_settings != null) {
                    return _settings;
                }

                lock (SyncObject) {
                    return _settings ?? (_settings = new ValidationSettings {
                        IgnoreMongoDbDatabases = true,
                        IgnoreEffectiveDate = false,
                        ServerType = ServerTypeEnum.External,
                        PriorAuthorizationMongoDbConnectionString = string.Empty,
                        ClaimsMongoDbConnectionString = string.Empty,
                        MembersMongoDbConnectionString = string.Empty,
                        Rule235ExceptionExpiryDate = new DateTime(2017, 5, 1),
                        KsaRule73MandatoryDate = new DateTime(2021, 2, 1)
                    });
                }
            }
            set {
                // A null assignment is ignored, so Settings never returns null. Callers that
                // already read the old instance keep that reference.
                if (value == null) {
                    return;
                }

                lock (SyncObject) {
                    _settings = value;
                }
            }
        }
    }
}
