using System.Net.Http;

namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// Represents the Wolverine validation web service.
    /// </summary>
    public interface IWolverineWebService : IWebServiceResource
    {
        /// <summary>
        /// Validates a transaction file.
        /// </summary>
        HttpResponseMessage ValidateTransactionFile(string fileName, string content);
    }
}
