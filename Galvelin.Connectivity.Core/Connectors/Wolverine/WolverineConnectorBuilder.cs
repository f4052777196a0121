using Galvelin.Connectivity.Core.WebServices;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Common.Extensions;

namespace Galvelin.Connectivity.Core.Connectors.Wolverine
{
    /// <summary>
    /// Represents a builder for builds and monitors instances of Wolverine connector.
    /// </summary>
    /// <seealso cref="IWolverineConnectorBuilder" />
    public class WolverineConnectorBuilder : BaseConnectorBuilder<IWolverineConnector>, IWolverineConnectorBuilder
    {
        private string _serviceUrl;

        /// <summary>
        /// Initializes a new instance of the <see cref="WolverineConnectorBuilder" /> class.
        /// </summary>
        /// <param name="repository"><see cref="ISettingsRepository" />.</param>
        public WolverineConnectorBuilder(ISettingsRepository repository) : base(repository)
        {
            // Starts empty, so a connector built without SetServiceUrl passes an empty URL to the
            // web service.
            _serviceUrl = string.Empty;
        }

        protected override IWolverineConnector CreateConnectorInstance(IConnectivitySettings settings)
        {
            LoggerExtensions.ToLog("Create new instance of REST Wolverine web service", log4net.Core.Level.Debug);
            // The lambda reads _serviceUrl and Timeout when each web service is created, not when
            // the connector is built, so later builder changes affect connectors already built.
            return new WolverineConnector(settings, 
                () => new RestWolverineWebService(settings?.WebServiceSettings, _serviceUrl)
                {
                    Timeout = Timeout
                });
        }

        /// <summary>
        /// Sets up a service URL for Wolverine service.
        /// </summary>
        /// <param name="url">Service URL of Wolverine service.</param>
        /// <returns>Instance of <see cref="IWolverineConnectorBuilder" />.</returns>
        public IWolverineConnectorBuilder SetServiceUrl(string url)
        {
            LoggerExtensions.ToLog("Setup service URL -> " + url, log4net.Core.Level.Debug);
            // No validation here; null or malformed URLs are passed through unchanged.
            _serviceUrl = url;
            return this;
        }
    }
}
