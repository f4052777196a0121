using Galvelin.Common.Settings;
using System;
using System.IO;
using System.Reflection;

namespace Galvelin.Connectivity.Settings.Storage.Providers
{
    /// <summary>
    /// The custom .Net Settings file storage provider which provides control the
    /// .Net Settings files. The settings are kept in the public directory unless
    /// a local settings file exists next to the assembly.
    /// </summary>
    /// <inheritdoc cref="FileStorageSettingsProvider" />
    public class CustomFileStorageProvider : FileStorageSettingsProvider
    {

        #region private static properties section

        private static readonly string SETTINGS_SUBFOLDER = "Galvelin";

        #endregion private static properties section

        /// <inheritdoc cref="FileStorageSettingsProvider.ApplicationName" />
        public override string ApplicationName
        {
            // Also sets the file name: Connectivity.settings, which IsLocal looks for.
            get { return "Connectivity"; }
        }

        /// <summary>
        /// The storage directory which uses for all system users. Let say common directory.
        /// </summary>
        public string PublicAppDirectory
        {
            get
            {
                // Application and user settings both resolve to the same shared folder,
                // CommonDocuments\Galvelin\Connectivity.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), 
                                        SETTINGS_SUBFOLDER, 
                                        ApplicationName);
            }
        }

        /// <summary>
        /// The public user storage directory.
        /// </summary>
        public string PublicUserDirectory
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments),
                                        SETTINGS_SUBFOLDER,
                                        ApplicationName);
            }
        }

        /// <summary>
        /// The storage directory of the application (located where the assembly exists).
        /// </summary>
        public string LocalAppDirectory
        {
            // The local directory is the folder of this assembly, not necessarily the folder of
            // the host executable.
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        /// <summary>
        /// The storage directory of the user (located where the assembly exists).
        /// </summary>
        public string LocalUserDirectory
        {
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        /// <summary>
        /// Check if the connectivity has its local settings file.
        /// </summary>
        /// <returns>true if the local file exists, else - false.</returns>
        public bool IsLocal()
        {
            // Checked on every call, so creating or deleting the local file switches the storage
            // location at runtime.
            return File.Exists(Path.Combine(LocalAppDirectory, $"{ApplicationName}.settings"));
        }

        /// <inheritdoc cref="FileStorageSettingsProvider.ApplicationSettingsDirectory" />
        public override string ApplicationSettingsDirectory
        {
            get
            {
                // The local file takes priority whenever it exists; otherwise the shared public
                // folder is used.
                if (!IsLocal())
                {
                    return PublicAppDirectory;
                }
                return LocalAppDirectory;
            }
        }

        /// <inheritdoc cref="FileStorageSettingsProvider.UserSettingsDirectory" />
        public override string UserSettingsDirectory
        {
            get
            {
                if (!IsLocal())
                {
                    return PublicUserDirectory;
                }
                return LocalUserDirectory;
            }
        }
    }
}
