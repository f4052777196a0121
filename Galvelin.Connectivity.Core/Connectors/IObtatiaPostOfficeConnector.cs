namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents the connectivity to the OBTATIA post office.
    /// </summary>
    public interface IObtatiaPostOfficeConnector : IPostOfficeConnector
    {
    }
}
