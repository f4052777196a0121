using Galvelin.Connectivity.Core.Enums;
using System;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents a builder for building connectors.
    /// </summary>
    public interface IDohPostOfficeConnectorBuilder : ISoapConnectorBuilder<IDohPostOfficeConnector>, IPostOfficeConnectorBuilder<IDohPostOfficeConnector>
    {
        /// <summary>
        /// Sets up to work with certain version of DOH Post Office API.
        /// </summary>
        /// <param name="apiVersion">Version of DOH Post Office API.</param>
        /// <returns>Instance of <see cref="IConnectorBuilder{T}" />.</returns>
        IDohPostOfficeConnectorBuilder ForApiVersion(DohPostOfficeApiVersionEnum apiVersion);
    }
}
