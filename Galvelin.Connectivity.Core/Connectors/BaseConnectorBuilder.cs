namespace Galvelin.Connectivity.Core.Connectors
{
    using System;
    using System.Data;

    using Galvelin.Common.Extensions;
    using Galvelin.Connectivity.Common.Extensions;
    using Galvelin.Connectivity.Settings;

    using log4net.Core;

    /// <summary>
    /// The base for all connector builder implementations.
    /// </summary>
    /// <typeparam name="T">Generic type of a class implements <see cref="IConnector"/> interface.</typeparam>
    public abstract class BaseConnectorBuilder<T> : IConnectorBuilder<T> where T : IConnector
    {
        /// <summary>
        /// Connectivity settings repository to collect required data.
        /// </summary>
        protected readonly ISettingsRepository Repository;

        /// <summary>
        /// The new instance of <see cref="IConnector"/>.
        /// </summary>
        /// <param name="settings">Connectivity settings to be used in a new connector instance.</param>
        /// <returns><see cref="IConnector"/> instance.</returns>
        protected abstract T CreateConnectorInstance(IConnectivitySettings settings);

        /// <summary>
        /// Default reply timeout of five minutes, used by builders that give it to the web service.
        /// </summary>
        protected TimeSpan Timeout = new TimeSpan(0, 5, 0);
        
        protected BaseConnectorBuilder(ISettingsRepository repository)
        {
            repository.ThrowIfNull(null, null);

            this.Repository = repository;
        }

        /// <summary>
        /// Single entry point to the subclass factory for all the public Build methods.
        /// </summary>
        protected T Build(IConnectivitySettings settings)
        {
            return this.CreateConnectorInstance(settings);
        }

        public T BuildWithConnectivitySettingsFromFileRepository()
        {
            "Read connectivity settings from the file repository".ToLog(Level.Debug);

            // Must run before the null check, since it fills Repository.ConnectivitySettings.
            this.Repository.ReadFromRepository();

            if (this.Repository.ConnectivitySettings == null)
            {
                throw new NoNullAllowedException("File repository have to return Connectivity settings but null!");
            }

            return this.Build(this.Repository.ConnectivitySettings);
        }

        public T BuildWithCustomConnectivitySettings(IConnectivitySettings connectivitySettings)
        {
            connectivitySettings.ThrowIfNull(null, null);
            
            "Build connector with custom connectivity settings".ToLog(Level.Debug);
            
            return this.Build(connectivitySettings);
        }

        [Obsolete(@"It will be removed as it does not make sense to use with not setup properties.")]
        public T BuildWithDefaultSettings()
        {
            "Build connector with default  connectivity settings".ToLog(Level.Debug);

            // Uses unconfigured settings, and the proxy update that follows throws unless their
            // flags select a proxy mode.
            return this.Build(new ConnectivitySettings());
        }

        /// <summary>
        /// Sets the time waiting for a reply from the source of information.
        /// </summary>
        /// <param name="timeout">The TimeSpan value in the scope (0 : 10 min).</param>
        /// <returns>Current instance to be able to use fluent style of code.</returns>
        public IConnectorBuilder<T> SetTimeout(TimeSpan timeout)
        {
            $"Set Timeout in builder to '{timeout}'".ToLog(Level.Debug);
            // The value is not checked against the documented 0 to 10 minute range.
            this.Timeout = timeout;
            return this;
        }
    }
}
