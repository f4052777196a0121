using Galvelin.Connectivity.Settings.Storage.Providers;

namespace Galvelin.Connectivity.Settings.Storage.Factories
{
    /// <summary>
    /// The storage factory implementation which creates the settings file storage.
    /// </summary>
    public class FileStorageFactory : IFileStorageFactory
    {
        /// <inheritdoc cref="IFileStorageFactory.Create" />
        public IFileStorage Create()
        {
            // Each call returns a new instance, but they all share Settings.Default, so the state
            // is shared too.
            return new SettingsFileStorage();
        }
    }
}
