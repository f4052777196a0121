using Galvelin.Connect;

namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// Represents a web service with fixed addresses for some post office environments.
    /// </summary>
    public interface IPredefinedServiceAddress
    {
        /// <summary>
        /// Gets the fixed address of the environment, or null when the environment uses the login's own address.
        /// </summary>
        /// <param name="postOfficeType">The post office environment.</param>
        /// <returns>The address or null.</returns>
        string GetPredefinedUrlIfHas(PostOfficeEnvironmentTypeEnum postOfficeType);
    }
}
