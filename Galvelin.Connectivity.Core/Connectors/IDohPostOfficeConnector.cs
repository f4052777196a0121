namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents the connectivity to the DOH post office, DRG requests included.
    /// </summary>
    public interface IDohPostOfficeConnector : IPostOfficeConnector, IDrgConnector
    {
    }
}
