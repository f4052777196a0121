namespace Galvelin.Connectivity.Core.Connectors.Wolverine
{
    /// <summary>
    /// Represents a builder for builds and monitors instances of Wolverine connector.
    /// </summary>
    public interface IWolverineConnectorBuilder : IConnectorBuilder<IWolverineConnector>
    {
        /// <summary>
        /// Sets up a service URL for Wolverine service.
        /// </summary>
        /// <param name="url">Service URL of Wolverine service.</param>
        /// <returns>Instance of <see cref="IWolverineConnectorBuilder" />.</returns>
        IWolverineConnectorBuilder SetServiceUrl(string url);
    }
}
