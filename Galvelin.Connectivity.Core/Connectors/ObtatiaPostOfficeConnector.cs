using Galvelin.Common.Extensions;
using Galvelin.Connectivity.Common.Constants;
using Galvelin.Connectivity.Core.WebServices;
using Galvelin.Connectivity.Settings;
using System;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// Represents a connector which implements methods to different requests on WCF services exposed by OBTATIA Post Office.
    /// </summary>
    internal class ObtatiaPostOfficeConnector : BasePostOfficeConnector, IObtatiaPostOfficeConnector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObtatiaPostOfficeConnector"/> class.
        /// </summary>
        /// <param name="connectivitySettings">Settings which should be used for connectivity with Obtatia Post Office.</param>
        /// <param name="webServiceInitiator">A function to initiate web service instance.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="webServiceInitiator" /> is <code>null</code>.</exception>
        public ObtatiaPostOfficeConnector(IConnectivitySettings connectivitySettings, Func<IPostOfficeWebService> webServiceInitiator) : base(connectivitySettings)
        {
            // The initiator is checked here because the base constructor only receives the
            // settings; without the check a null function would fail later on the first request.
            webServiceInitiator.ThrowIfNull("Web service initiator must be provided.");

            GetNewInstanceOfWebService = webServiceInitiator;
            // Restricts this connector to OBTATIA logins; a login for another environment is rejected
            // when the web service is initialized.
            SupportedPostOfficeTypes = SupportedPostOfficeEnvironments.ByObtatia;
        }
    }
}
