using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// Represents a web service which authenticates every request with a login.
    /// </summary>
    /// <typeparam name="T">The type of the login.</typeparam>
    public interface IAuthWebService<T> : IWebServiceResource where T : Login
    {
        /// <summary>
        /// Gets the login name sent with the requests.
        /// </summary>
        string LoginName { get; }

        /// <summary>
        /// Gets the password sent with the requests.
        /// </summary>
        string Password { get; }

        /// <summary>
        /// Sets up the address and the credentials of the web service from the login.
        /// </summary>
        /// <param name="login">The login information.</param>
        void SetupWebServiceWithLoginInformation(T login);
    }
}
