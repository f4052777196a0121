namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// Represents a web service reached through a SOAP proxy client.
    /// </summary>
    public interface ISoapService
    {
        /// <summary>
        /// Initializes the SOAP proxy client for the current address.
        /// </summary>
        void InitializeSoapProxyClient();
    }
}
