namespace Galvelin.Connectivity.Core.Connectors
{
    using Galvelin.Connectivity.Core.WebServices;
    using Galvelin.Connectivity.Settings;

    /// <summary>
    /// The connector builder for KSA Post Office.
    /// </summary>
    public class KsaPostOfficeConnectorBuilder : SoapConnectorBuilder<IKsaPostOfficeConnector>, IKsaPostOfficeConnectorBuilder
    {
        /// <summary>
        /// Initializes new connector builder without any properties setup.
        /// </summary>
        public KsaPostOfficeConnectorBuilder() : this(new ConnectivitySettingsFileRepository())
        {
        }

        /// <summary>
        /// Initializes new connector builder without any properties setup with given repository.
        /// </summary>
        /// <param name="repository">Connectivity settings  collector.</param>
        public KsaPostOfficeConnectorBuilder(ISettingsRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// Settings may be null here, so WebServiceSettings is read with the null-conditional
        /// operator.
        /// </summary>
        protected override IKsaPostOfficeConnector CreateConnectorInstance(IConnectivitySettings settings)
        {
            return new KsaPostOfficeConnector(
                settings,
                () => new KsaPostOfficeWebService(settings?.WebServiceSettings, this.HttpSecurityMode) {Timeout = this.Timeout});
        }
    }
}
