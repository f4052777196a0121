/*
 * Holds the in-memory connectivity settings: four nested settings objects, a debug flag, a
 * parallel thread count and a fixed Version of 2. The constructor gives every field a default, and
 * the setters keep that true. A null nested object is replaced by a fresh default instance after
 * an info log. A non-positive thread count falls back to the default after a warning. The
 * repository compares Version with the stored file's version to decide whether a read is allowed
 * and whether a patch is needed.
 */
using System;
using Galvelin.Connectivity.Common.Extensions;
using log4net.Core;
using Newtonsoft.Json;

namespace Galvelin.Connectivity.Settings
{

    /// <summary>
    /// The container for the connectivity framework settings.
    /// </summary>
    /// <inheritdoc cref="IConnectivitySettings" />
    public class ConnectivitySettings : IConnectivitySettings
    {

        private bool _isDebug;
        private int _countOfParallelThreads;
        private ISearchSettings _searchSettings;
        private IWebServiceSettings _webServiceSettings;
        private IPostOfficeLoginsSettings _loginsSettings;
        private IProxySettings _proxySettings;

        public ConnectivitySettings()
        {
            // Version is get-only and assigned only here, so every instance reports 2.
            Version = 2;
            _isDebug = false;
            // default thread count
            _countOfParallelThreads = 100000; // 100 000
            _searchSettings = new SearchSettings();
            _webServiceSettings = new WebServiceSettings();
            _loginsSettings = new PostOfficeLoginsSettings();
            _proxySettings = new ProxySettings();
        }

        /// <inheritdoc cref="IConnectivitySettings" />
        public ISearchSettings SearchSettings
        {
            get => _searchSettings;
            set
            {
                if (value == null)
                {
                    "Default value for SearchSettings will be set.".ToLog(Level.Info);
                }
                // Null never reaches the field, so the getter always returns an object and callers
                // need no null check; the three setters below follow the same rule.
                _searchSettings = value ?? new SearchSettings();
            }
        }

        /// <inheritdoc cref="IConnectivitySettings" />
        public IWebServiceSettings WebServiceSettings
        {
            get => _webServiceSettings;
            set
            {
                if (value == null)
                {
                    "Default value for WebServiceSettings will be set.".ToLog(Level.Info);
                }
                _webServiceSettings = value ?? new WebServiceSettings();
            }
        }

        /// <inheritdoc cref="IConnectivitySettings" />
        public IPostOfficeLoginsSettings LoginsSettings
        {
            get => _loginsSettings;
            set
            {
                if (value == null)
                {
                    "Default value for LoginsSettings will be set.".ToLog(Level.Info);
                }
                _loginsSettings = value ?? new PostOfficeLoginsSettings();
            }
        }

        /// <inheritdoc cref="IConnectivitySettings" />
        public IProxySettings ProxySettings
        {
            get => _proxySettings;
            set
            {
                if (value == null)
                {
                    "Default value for ProxySettings will be set.".ToLog(Level.Info);
                }
                _proxySettings = value ?? new ProxySettings();
            }
        }

        /// <inheritdoc cref="IConnectivitySettings" />
        public bool IsDebug
        {
            get => _isDebug;
            set
            {
                _isDebug = value;
                // The field is stored first, and then the value is passed to EnableDebugMode on
                // every assignment, even when it equals the current value.
                value.EnableDebugMode();
            }
        }

        /// <inheritdoc cref="IConnectivitySettings" />
        public int CountOfParallelThreads
        {
            get => _countOfParallelThreads;
            set
            {
                // The value is stored first and overwritten only when invalid. For example,
                // setting -5 or 0 logs a warning and leaves 100000, while 1 is kept as is. There
                // is no upper bound.
                _countOfParallelThreads = value;
                if (value <= 0)
                {
                    ($"Trying to set value '{value}' as count of parallel threads. " +
                        $"This is an invalid value. Default value '{100000}' will be set.")
                            .ToLog(Level.Warn);
                    _countOfParallelThreads = 100000;
                }
            }
        }

        public int Version { get; }

    }
}
