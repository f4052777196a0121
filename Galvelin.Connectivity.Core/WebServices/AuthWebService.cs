/*
 * Validates a login of type T and stores its resource URL, name and password on the web service,
 * so later requests know where to connect and which credentials to send.
 */
using System;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Exceptions;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;

namespace Galvelin.Connectivity.Core.WebServices
{
    internal class AuthWebService<T> : BaseWebServiceResource, IAuthWebService<T> where T : Login
    {
        protected AuthWebService(IWebServiceSettings webServiceSettings) : base(webServiceSettings)
        {
            // nothing special
        }

        public string LoginName { get; private set; }
        public string Password { get; private set; }

        /// <summary>
        /// Checks run in the order URL, name, password, and the first empty one throws
        /// WebServiceException; state is assigned only after all three pass, so a rejected login
        /// leaves the earlier values intact.
        /// </summary>
        public virtual void SetupWebServiceWithLoginInformation(T login)
        {
            login.ThrowIfNull("Web service login information is not provided.");

            if (login.ResourceUrl.IsNullOrEmpty())
            {
                throw new WebServiceException("Custom URL is not set up for the Web Service.");
            }
            if (login.Name.IsNullOrEmpty())
            {
                throw new WebServiceException("Login name has not been provided.");
            }
            if (login.Password.IsNullOrEmpty())
            {
                throw new WebServiceException("Password has not been provided.");
            }

            // new Uri throws UriFormatException when the text is not an absolute URI, again before
            // the name and password are stored.
            ServiceUrl = new Uri(login.ResourceUrl);
            LoginName = login.Name;
            Password = login.Password;
        }
    }
}
