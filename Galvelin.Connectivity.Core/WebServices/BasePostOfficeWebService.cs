using System.Collections.Generic;
using System.ServiceModel;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Exceptions;
using Galvelin.Connectivity.Core.WebServices.Static;
using Galvelin.Connectivity.Settings;

namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// If a web service adheres to the API format/protocol of the GalveLin Connect API,
    /// it will inherit from this class - like the Shafafiya and DHPO web services. Otherwise, from the BaseWebService.
    /// </summary>
    internal abstract class BasePostOfficeWebService : AuthWebService<PostOfficeLogin>, ISoapService, IPredefinedServiceAddress
    {
        #region Private Fields

        /// <summary>
        /// Fixed at construction and applied to every binding the subclass builds in
        /// InitializeSoapProxyClient.
        /// </summary>
        protected readonly BasicHttpSecurityMode HttpSecurityMode;

        #endregion

        #region Properties

        /// <summary>
        /// Maps each exchange environment to its fixed service address. Only environments for which
        /// HasPredefinedUrl is true are looked up here; a missing entry throws
        /// BuildWebServiceException.
        /// </summary>
        protected abstract IDictionary<PostOfficeEnvironmentTypeEnum, string> PredefinedUrls { get; }

        #endregion

        #region Implementations

        /// <summary>
        /// Initialize the SOAP proxy client that establish connectivity with the Post Office API.
        /// </summary>
        public abstract void InitializeSoapProxyClient();

        /// <summary>
        /// The security mode is passed in by the caller rather than derived from the URL, so both
        /// must agree for the binding to work.
        /// </summary>
        protected BasePostOfficeWebService(IWebServiceSettings webServiceSettings, BasicHttpSecurityMode securityMode)
            : base(webServiceSettings)
        {
            HttpSecurityMode = securityMode;
        }

        /// <summary>
        /// Returns null for environments without a predefined address, so callers can fall back to
        /// the login's own ResourceUrl. An environment that needs one but is not mapped is treated
        /// as a design error and throws.
        /// </summary>
        public string GetPredefinedUrlIfHas(PostOfficeEnvironmentTypeEnum postOfficeType)
        {
            // Checked before the dictionary so that custom-URL environments never require a
            // PredefinedUrls entry.
            if (postOfficeType.HasPredefinedUrl() == false)
                return null;
            // A subclass that returns an empty or null map cannot serve any predefined
            // environment, so this fails before the key lookup.
            if (PredefinedUrls.IsNullOrEmpty())
            {
                "No list of predefined urls found for the WebService. This is a class design error. PostOffice type is expecting a predefined URL".ToLog(log4net.Core.Level.Error);
                throw new BuildWebServiceException("Cannot find predefined URLs for the WebService");
            }
            $"PostOffice type '{postOfficeType.ToPostOfficeEnvironmentTypeAsString()}' must have predefined URL to set up.".ToLog();
            // Checked explicitly so the failure names the environment instead of surfacing as a
            // KeyNotFoundException.
            if (!PredefinedUrls.Keys.Contains(postOfficeType))
            {
                throw new BuildWebServiceException(
                    $"Could not find predefined URL for '{postOfficeType.ToPostOfficeEnvironmentTypeAsString()}'");
            }
            $"Predefined URL is {PredefinedUrls[postOfficeType]} for '{postOfficeType.ToPostOfficeEnvironmentTypeAsString()}'".ToLog();
            return PredefinedUrls[postOfficeType];
        }

        /// <summary>
        /// Order matters: the URL is settled and written back to the login before the base setup
        /// reads it, and the proxy is built last because it uses ServiceUrl.
        /// </summary>
        public override void SetupWebServiceWithLoginInformation(PostOfficeLogin login)
        {
            // Null logins are rejected here before any property is read.
            login.ThrowIfNull();

            // By default, the service url is set to the login's ResourceUrl even if is empty
            var serviceUrl = login.ResourceUrl;
            // Set pre-defined URL for certain post offices if necessary.
            if (login.PostOfficeType.HasPredefinedUrl())
            {
                $"Login '{login.Name}' should have predefined URL.".ToLog();
                // For predefined environments the stored ResourceUrl is ignored and replaced, so a
                // URL typed into the login has no effect.
                serviceUrl = GetPredefinedUrlIfHas(login.PostOfficeType);
                if (serviceUrl.IsNullOrEmpty())
                    throw new WebServiceException(string.Format("Web Service does not have predefined URL for '{0}'", login.PostOfficeType));
                // Written back so the base setup and anything persisting the login see the address
                // actually used.
                login.ResourceUrl = serviceUrl;
            }
            // Make sure the assigned service URL is not empty.
            if (serviceUrl.IsNullOrEmpty())
                throw new WebServiceException("Custom URL is not set up for the Web Service.");
            // Must run before InitializeSoapProxyClient, which reads ServiceUrl and Timeout.
            base.SetupWebServiceWithLoginInformation(login);
            // Initialize the proxy client (like Shafafiya).
            InitializeSoapProxyClient();
        }

        #endregion
    }
}
