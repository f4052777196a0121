using System;
using Galvelin.Connectivity.Settings;

namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// Represents a web service used by a connector.
    /// </summary>
    public interface IWebService
    {
        /// <summary>
        /// Gets the settings of the web service connection (attempts and waiting between them).
        /// </summary>
        IWebServiceSettings Settings { get; }

        /// <summary>
        /// Gets or sets the time to wait for a reply of the web service.
        /// </summary>
        TimeSpan Timeout { get; set; }
    }
}
