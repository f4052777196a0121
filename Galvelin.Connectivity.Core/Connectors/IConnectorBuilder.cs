using Galvelin.Connectivity.Settings;
using System;
using System.Linq;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents a builder for building connectors.
    /// </summary>
    /// <typeparam name="T">Connector type.</typeparam>
    public interface IConnectorBuilder<T> where T : IConnector
    {
        /// <summary>
        /// Sets up a custom timeout for the connector.
        /// </summary>
        /// <param name="timeout">A timeout for the web service connection.</param>
        /// <returns>Instance of <see cref="IConnectorBuilder{T}" />.</returns>
        IConnectorBuilder<T> SetTimeout(TimeSpan timeout);

        /// <summary>
        /// Builds a connector with connectivity settings from a <see cref="ISettingsRepository" />.
        /// </summary>
        /// <returns>Instance of <see cref="IConnector" />.</returns>
        T BuildWithConnectivitySettingsFromFileRepository();

        /// <summary>
        /// Builds a connector with custom connectivity settings.
        /// </summary>
        /// <param name="connectivitySettings">A <see cref="IConnectivitySettings" /> object with all settings required for posting requests to a Post Office.</param>
        /// <returns>Instance of <see cref="IConnector" />.</returns>
        T BuildWithCustomConnectivitySettings(IConnectivitySettings connectivitySettings);

        /// <summary>
        /// Builds a connector with a default connectivity settings.
        /// </summary>
        /// <returns>Instance of <see cref="IConnector" />.</returns>
        T BuildWithDefaultSettings();
    }
}
