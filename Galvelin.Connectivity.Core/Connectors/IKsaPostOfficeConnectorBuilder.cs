namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents a builder for building KSA post office connectors.
    /// </summary>
    public interface IKsaPostOfficeConnectorBuilder : ISoapConnectorBuilder<IKsaPostOfficeConnector>, IPostOfficeConnectorBuilder<IKsaPostOfficeConnector>
    {
    }
}
