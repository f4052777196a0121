namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents a builder for building OBTATIA post office connectors.
    /// </summary>
    public interface IObtatiaPostOfficeConnectorBuilder : ISoapConnectorBuilder<IObtatiaPostOfficeConnector>, IPostOfficeConnectorBuilder<IObtatiaPostOfficeConnector>
    {
    }
}
