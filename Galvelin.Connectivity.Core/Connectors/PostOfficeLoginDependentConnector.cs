using Galvelin.Common.Extensions;
using Galvelin.Connect;
using Galvelin.Connect.Entities;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Exceptions;
using Galvelin.Connectivity.Core.WebServices;
using Galvelin.Connectivity.Settings;
using System;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Connector that depends on <see cref="PostOfficeLogin"/> as an input.
    /// </summary>
    /// <typeparam name="T">The type of the web service.</typeparam>
    internal class PostOfficeLoginDependentConnector<T> : EnvironmentDependentConnector<T> where T : IAuthWebService<PostOfficeLogin>
    {
        #region Constants

        private const string ERROR_LOGIN_HAS_UNEXPECTED_PO_TYPE = "Login '{0}' has Post Office type '{1}' but the type is not supported by this connector.";

        #endregion

        #region Constructor(s)

        protected PostOfficeLoginDependentConnector(IConnectivitySettings settings) : base(settings)
        {
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Validates the login information to ensure all the required properties are not null and the provided Post Office type of the login is supported by the connector.
        /// </summary>
        /// <param name="login">The login information.</param>
        /// <returns>The indication whether login information is valid or not. In case when it is not valid the reason will be provided describing what is wrong.</returns>
        protected internal Tuple<bool, string> ValidateLogin(PostOfficeLogin login)
        {
            // ThrowIfNull is called directly, so a null login throws here rather than being
            // returned as an invalid result.
            login.ThrowIfNull("Login has not been provided to validate PostOffice environment type.");

            // Item1 is true when the type is valid, in which case Item2 is null. When invalid,
            // Item2 holds a message naming the login and its environment type.
            if (IsEnvironmentValid(login.PostOfficeType))
            {
                return new Tuple<bool, string>(true, null);
            }

            var reason = string.Format(ERROR_LOGIN_HAS_UNEXPECTED_PO_TYPE, login.Name, login.PostOfficeType.ToPostOfficeEnvironmentTypeAsString());
            return new Tuple<bool, string>(false, reason);
        }

        /// <summary>
        /// Initiates the instance of the web service associated to the connector and setup it with information from the login provided.
        /// </summary>
        /// <param name="login">The login information.</param>
        /// <returns>The initialized web service instance.</returns>
        protected internal T InitializeWebService(PostOfficeLogin login)
        {
            login.ThrowIfNull();

            var validation = ValidateLogin(login);

            if (!validation.Item1)
            {
                // Callers in BasePostOfficeConnector catch this exception type and turn it into a
                // WrongParameter response.
                throw new ExpectedPostOfficeTypeException(validation.Item2);
            }

            // A new web service instance is created for every call, so login setup is never shared
            // between parallel requests.
            var webService = GetNewInstanceOfWebService.Invoke();
            webService.SetupWebServiceWithLoginInformation(login);

            return webService;
        }

        #endregion
    }
}
