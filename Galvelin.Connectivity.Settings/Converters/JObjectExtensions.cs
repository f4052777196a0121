/*
 * Turns stored settings into in-memory connectivity settings and back, and reads JSON tokens as
 * typed values with a fallback default. Reading a storage object hands each JSON section to its
 * own section converter, and only the logins section also gets the storage version. Writing
 * serializes the sections first, then fills a storage object from the factory with the version,
 * flags and JSON.
 */
using System;
using Galvelin.Common.Extensions;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Settings.Converters.JSON;
using Galvelin.Connectivity.Settings.Storage;
using Galvelin.Connectivity.Settings.Storage.Factories;
using Newtonsoft.Json.Linq;
using log4net.Core;

namespace Galvelin.Connectivity.Settings.Converters
{
    public static class JTokenExtensions
    {
        /// <summary>
        /// Never throws: a null token or one that Value&lt;T&gt; cannot convert (say the string
        /// "abc" read as int) yields defaultValue, after a warning or error is logged.
        /// </summary>
        public static T Convert<T>(this JToken value, T defaultValue)
        {
            if (value == null)
            {
                "Setting value is null. It is going to return the default value.".ToLog(Level.Warn);
                return defaultValue;
            }

            try
            {
                return value.Value<T>();
            }
            catch (Exception ex)
            {
                $"Error when converting setting value {value} to {typeof (T)}. Exception: {ex}".ToLog(Level.Error);
                "It is going to return the default value.".ToLog(Level.Warn);
                return defaultValue;
            }
        }
    }

    public class SettingsFileStorageConverter : ISettingsConverter<IFileStorage>
    {
        private readonly IFileStorageFactory _storageFactory;

        public SettingsFileStorageConverter()
        {
            // Without an injected factory, each instance builds its own FileStorageFactory for
            // creating storage objects.
            _storageFactory = new FileStorageFactory();
        }

        public SettingsFileStorageConverter(IFileStorageFactory storageFactory)
        {
            storageFactory.ThrowIfNull("storageFactory", "Storage factory could not be null.");

            _storageFactory = storageFactory;
        }

        public IConnectivitySettings Convert(IFileStorage storage)
        {
            // AdditionalSettingsJson is not read here, so whatever it holds is dropped on
            // conversion.
            if (storage == null) { "Noting to convert when storage is null".ToLog(Level.Debug); return null; }

            return new ConnectivitySettings
            {
                IsDebug = storage.IsDebug,
                CountOfParallelThreads = storage.CountOfParallelThread,
                SearchSettings = SearchSettingsConverter.FromJson(storage.SearchSettingsJson),
                LoginsSettings = LoginsSettingsConverter.FromJson(storage.LoginsSettingsJson, storage.Version),
                ProxySettings = ProxySettingsConverter.FromJson(storage.ProxySettingsJson),
                WebServiceSettings = WebServiceSettingsConverter.FromJson(storage.WebServiceSettingsJson)
            };
        }

        /// <summary>
        /// The toVersion parameter defaults to 2 and must be positive; null settings or a version
        /// of zero or below give null with a warning rather than an exception.
        /// </summary>
        public IFileStorage Convert(IConnectivitySettings settings, int toVersion = 2)
        {
            if (settings == null) { "Noting to convert when connectivity settings is null".ToLog(Level.Warn); return null; }
            if (toVersion <= 0) { $"Could not convert settings to version = '{toVersion}'".ToLog(Level.Warn); return null; }

            var searchJson = SearchSettingsConverter.ToJson(settings.SearchSettings);
            var loginJson = LoginsSettingsConverter.ToJson(settings.LoginsSettings, toVersion);
            var proxyJson = ProxySettingsConverter.ToJson(settings.ProxySettings);
            var webServiceJson = WebServiceSettingsConverter.ToJson(settings.WebServiceSettings);
            // Additional settings are always written as an empty JSON object.
            var additionaSettingsJson = "{}";

            // Every call gets a fresh storage object from the factory, so returned storages never
            // share state.
            var storage = _storageFactory.Create();
            storage.Version = toVersion;
            storage.IsDebug = settings.IsDebug;
            storage.CountOfParallelThread = settings.CountOfParallelThreads;
            storage.SearchSettingsJson = searchJson;
            storage.LoginsSettingsJson = loginJson;
            storage.ProxySettingsJson = proxyJson;
            storage.WebServiceSettingsJson = webServiceJson;
            storage.AdditionalSettingsJson = additionaSettingsJson;

            return storage;
        }
    }
}
