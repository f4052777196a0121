namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents a builder for building post office connectors.
    /// </summary>
    /// <typeparam name="T">Connector type.</typeparam>
    public interface IPostOfficeConnectorBuilder<T> : IConnectorBuilder<T> where T : IPostOfficeConnector
    {
    }
}
