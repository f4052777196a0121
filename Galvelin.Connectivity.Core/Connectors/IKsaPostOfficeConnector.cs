namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents the connectivity to the KSA post office.
    /// </summary>
    public interface IKsaPostOfficeConnector : IPostOfficeConnector
    {
    }
}
