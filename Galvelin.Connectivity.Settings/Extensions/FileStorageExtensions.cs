using Galvelin.Connectivity.Settings.Storage;

namespace Galvelin.Connectivity.Settings.Extensions
{

    /// <summary>
    /// Extends <see cref="IFileStorage"/>.
    /// </summary>
    public static class FileStorageExtensions
    {

        /// <summary>
        /// Merges a storage into the current storage.<para />
        /// The method need because the settings repository works not exactly like a repository &amp; pattern.
        /// And some situations repository save a new state to external storage only getting an object state
        /// from the current storage object. It's the reason of needs of patching of the current storage.<para />
        /// 
        /// The most right thing is to create instance of loaded from external storage of the same type and
        /// merging changes into the both storages.
        /// </summary>
        /// <param name="inStorage">The storage to change.</param>
        /// <param name="fromStorage">The storage as reference for changes.</param>
        public static void Merge(this IFileStorage inStorage, IFileStorage fromStorage)
        {
            // All five merged values are computed before any is assigned, so a merge that throws
            // leaves the storage unchanged.
            var searchSettingsJson = inStorage.SearchSettingsJson.MergeJsonString(fromStorage.SearchSettingsJson);
            var loginsSettingsJson = inStorage.LoginsSettingsJson.MergeJsonString(fromStorage.LoginsSettingsJson);
            var proxySettingsJson = inStorage.ProxySettingsJson.MergeJsonString(fromStorage.ProxySettingsJson);
            var webServiceSettingsJson = inStorage.WebServiceSettingsJson.MergeJsonString(fromStorage.WebServiceSettingsJson);
            var additionalSettingsJson = inStorage.AdditionalSettingsJson.MergeJsonString(fromStorage.AdditionalSettingsJson);

            inStorage.SearchSettingsJson = searchSettingsJson;
            inStorage.LoginsSettingsJson = loginsSettingsJson;
            inStorage.ProxySettingsJson = proxySettingsJson;
            inStorage.WebServiceSettingsJson = webServiceSettingsJson;
            inStorage.AdditionalSettingsJson = additionalSettingsJson;
        }
    }
}
