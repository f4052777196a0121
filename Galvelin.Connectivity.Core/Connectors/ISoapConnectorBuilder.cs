using Galvelin.Connectivity.Core;
using System.ServiceModel;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents a builder for Soap-based connectors.
    /// </summary>
    /// <typeparam name="T">Connector type.</typeparam>
    public interface ISoapConnectorBuilder<T> : IConnectorBuilder<T> where T : IConnector
    {
        /// <summary>
        /// Sets up a custom HTTP security mode of the connection to the WCF service.
        /// </summary>
        /// <param name="securityMode"><see cref="BasicHttpSecurityMode" />.</param>
        /// <returns>Instance of <see cref="IConnectorBuilder{T}" />.</returns>
        ISoapConnectorBuilder<T> SetHttpSecurityMode(BasicHttpSecurityMode securityMode);
    }
}
