using Galvelin.Connectivity.Core.WebServices;
using Galvelin.Connectivity.Settings;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents the connectivity to the post office based on OBTATIA, DOH or KSA PostOffice environment web service.
    /// </summary>
    public interface IConnector
    {
        /// <summary>
        /// Gets the <see cref="IConnectivitySettings" /> which was set up for Connector.
        /// </summary>
        IConnectivitySettings ConnectivitySettings { get; }

        /// <summary>
        /// Gets the <see cref="IWebService" /> which was set up for Connector.
        /// </summary>
        IWebService WebServiceParams { get; }
    }
}
