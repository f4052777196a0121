/*
 * Models three proxy modes with two flags: disabled (true, false), system configuration (false,
 * true) and manual (false, false). In this class the flags change only in the constructor and the
 * three Set methods. Each Set method returns the same instance for chaining, and a new instance
 * starts disabled.
 */
using Galvelin.Connectivity.Common.Entities.Proxy;
using Galvelin.Connectivity.Common.Extensions;
using Newtonsoft.Json;

namespace Galvelin.Connectivity.Settings
{
    /// <summary>
    /// Proxy settings of the connectivity framework. <br />
    /// </summary>
    /// <inheritdoc cref="IProxySettings" />
    public class ProxySettings : IProxySettings
    {

        public ProxySettings()
        {
            IsProxyDisabled = true;
            IsSystemProxyConfiguration = false;
            // ManualSettings exists in every mode and is kept when switching modes, so switching
            // back to manual reuses it.
            ManualSettings = new ManualProxySettings();
        }

        /// <inheritdoc cref="IProxySettings" />
        public bool IsProxyDisabled { get; private set; }

        /// <inheritdoc cref="IProxySettings" />
        public bool IsSystemProxyConfiguration { get; private set; }

        /// <inheritdoc cref="IProxySettings" />
        [JsonIgnore]
        public bool IsManualProxySettings
        {
            // This value is derived from the two flags rather than stored, which is why it is
            // excluded from JSON. It is true only when both flags are false.
            get { return !IsProxyDisabled && !IsSystemProxyConfiguration; }
        }

        /// <inheritdoc cref="IProxySettings" />
        public ManualProxySettings ManualSettings { get; set; }

        /// <inheritdoc cref="IProxySettings" />
        public IProxySettings SetNoProxy()
        {
            IsProxyDisabled = true;
            IsSystemProxyConfiguration = false;
            return this;
        }

        /// <inheritdoc cref="IProxySettings" />
        public IProxySettings SetUsingSystemProxyConfig()
        {
            IsProxyDisabled = false;
            IsSystemProxyConfiguration = true;
            return this;
        }

        /// <inheritdoc cref="IProxySettings" />
        public IProxySettings SetUsingManualProxyConfig()
        {
            IsProxyDisabled = false;
            IsSystemProxyConfiguration = false;
            return this;
        }

    }
}
