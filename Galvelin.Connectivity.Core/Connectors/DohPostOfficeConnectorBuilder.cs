namespace Galvelin.Connectivity.Core.Connectors
{
    using System;

    using Galvelin.Connectivity.Common.Extensions;
    using Galvelin.Connectivity.Core.Enums;
    using Galvelin.Connectivity.Core.WebServices;
    using Galvelin.Connectivity.Settings;

    using log4net.Core;

    /// <summary>
    /// The connector builder for DOH Post Office.
    /// </summary>
    public class DohPostOfficeConnectorBuilder : SoapConnectorBuilder<IDohPostOfficeConnector>, IDohPostOfficeConnectorBuilder
    {
        /// <summary>
        /// Initializes new connector builder without any properties setup.
        /// </summary>
        public DohPostOfficeConnectorBuilder() : this(new ConnectivitySettingsFileRepository())
        {
        }

        /// <summary>
        /// V3 is used unless ForApiVersion selects another version.
        /// </summary>
        private DohPostOfficeApiVersionEnum _apiVersion = DohPostOfficeApiVersionEnum.V3;

        /// <summary>
        /// Initializes new connector builder without any properties setup with given repository.
        /// </summary>
        /// <param name="repository">Connectivity settings  collector.</param>
        public DohPostOfficeConnectorBuilder(ISettingsRepository repository) : base(repository)
        {
        }

        protected override IDohPostOfficeConnector CreateConnectorInstance(IConnectivitySettings settings)
        {
            // Like the other builders, the factory below builds a new service for every call, so
            // parallel calls never share one service's address, credentials or channel.
            Func<IPostOfficeWebService> ws;
            switch (this._apiVersion)
            {
                case DohPostOfficeApiVersionEnum.V2:
                    ws = () => new DohPostOfficeWebServiceV2(settings?.WebServiceSettings, this.HttpSecurityMode) {Timeout = this.Timeout};
                    break;
                case DohPostOfficeApiVersionEnum.V3:
                    ws = () => new DohPostOfficeWebServiceV3(settings?.WebServiceSettings, this.HttpSecurityMode) {Timeout = this.Timeout};;
                    break;
                default:
                    // Reached for enum values that have no case above, including values cast from
                    // integers.
                    throw new NotSupportedException($"API version '{this._apiVersion}' is not supported yet!");
            }
            
            return new DohPostOfficeConnector(settings, ws);
        }
        
        /// <summary>
        /// Sets the new value for POST OFFICE service version. API version affects building up HTTPS request.
        /// </summary>
        /// <param name="apiVersion">Post Office API version.</param>
        /// <returns>Current instance to be able to use fluent style of code.</returns>
        public IDohPostOfficeConnectorBuilder ForApiVersion(DohPostOfficeApiVersionEnum apiVersion)
        {
            $"Set API version in builder to '{apiVersion}'".ToLog(Level.Debug);
            this._apiVersion = apiVersion;
            return this;
        }
    }
}
