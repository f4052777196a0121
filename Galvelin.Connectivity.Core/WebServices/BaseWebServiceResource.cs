/*
 * Checks and logs the web service settings at construction and holds the service URL that derived
 * classes assign.
 */
using System;
using System.Net.Http.Headers;
using Galvelin.Common.Extensions;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Settings;
using log4net.Core;

namespace Galvelin.Connectivity.Core.WebServices
{
    internal abstract class BaseWebServiceResource : BaseWebService, IWebServiceResource
    {
        protected BaseWebServiceResource(IWebServiceSettings webServiceSettings)
        {
            // A null settings object throws here before it is logged or stored, so Settings is
            // non-null once construction succeeds.
            webServiceSettings.ThrowIfNull("WebService settings did not provided to WebService object");
            "WebService settings setup as -> \n {0}".ToLogWithSerialization(Level.Debug, webServiceSettings);

            Settings = webServiceSettings;
        }

        public Uri ServiceUrl { get; protected set; }
    }
}
