namespace Galvelin.Connectivity.Core.Connectors
{
    using System.ServiceModel;

    using Galvelin.Connectivity.Common.Extensions;
    using Galvelin.Connectivity.Settings;

    using log4net.Core;

    /// <summary>
    /// The base for all connector builder implementations using SOAP communications.
    /// </summary>
    /// <typeparam name="T">Generic type of a class implements <see cref="IConnector"/> interface.</typeparam>
    public abstract class SoapConnectorBuilder<T> : BaseConnectorBuilder<T>, ISoapConnectorBuilder<T> where T : IConnector
    {
        /// <summary>
        /// HTTPS security mode on the transport level for SOAP requests.
        /// </summary>
        protected internal BasicHttpSecurityMode HttpSecurityMode { get; private set; }

        /// <summary>
        /// Re-declared abstract so every SOAP builder must supply its own factory.
        /// </summary>
        protected abstract override T CreateConnectorInstance(IConnectivitySettings settings);

        /// <summary>
        /// Initializes the connector builder by default transport security binding and message client credentials.
        /// </summary>
        /// <param name="repository">Connectivity settings repository to collect required data.</param>
        protected SoapConnectorBuilder(ISettingsRepository repository) : base(repository)
        {
            // Transport security is the default; derived constructors may override it after this
            // runs.
            this.SetHttpSecurityMode(BasicHttpSecurityMode.Transport);
        }

        /// <summary>
        /// Sets the new value for security mode of HttpTransport.
        /// </summary>
        /// <param name="securityMode">Security mode of HTTP transport.</param>
        /// <returns>Current instance to be able to use fluent style of code.</returns>
        public ISoapConnectorBuilder<T> SetHttpSecurityMode(BasicHttpSecurityMode securityMode)
        {
            $"Setup HTTP security mode -> {securityMode}".ToLog(Level.Debug);
            this.HttpSecurityMode = securityMode;
            return this;
        }
    }
}
