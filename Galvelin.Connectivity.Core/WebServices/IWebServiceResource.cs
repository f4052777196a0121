using System;

namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// Represents a web service reached at an address.
    /// </summary>
    public interface IWebServiceResource : IWebService
    {
        /// <summary>
        /// Gets the address of the web service.
        /// </summary>
        Uri ServiceUrl { get; }
    }
}
