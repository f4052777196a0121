namespace Galvelin.Connectivity.Core.Connectors
{
    using Galvelin.Connectivity.Core.WebServices;
    using Galvelin.Connectivity.Settings;

    /// <summary>
    /// The connector builder for OBTATIA Post Office.
    /// </summary>
    public class ObtatiaPostOfficeConnectorBuilder : SoapConnectorBuilder<IObtatiaPostOfficeConnector>, IObtatiaPostOfficeConnectorBuilder
    {
        /// <summary>
        /// Initializes new connector builder without any properties setup.
        /// </summary>
        public ObtatiaPostOfficeConnectorBuilder() : this(new ConnectivitySettingsFileRepository())
        {
        }

        /// <summary>
        /// Initializes new connector builder without any properties setup with given repository.
        /// </summary>
        /// <param name="repository">Connectivity settings  collector.</param>
        public ObtatiaPostOfficeConnectorBuilder(ISettingsRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// Settings may be null here, so WebServiceSettings is read with the null-conditional
        /// operator.
        /// </summary>
        protected override IObtatiaPostOfficeConnector CreateConnectorInstance(IConnectivitySettings settings)
        {
            return new ObtatiaPostOfficeConnector(
                settings,
                () => new ObtatiaPostOfficeWebService(settings?.WebServiceSettings, this.HttpSecurityMode) {Timeout = this.Timeout});
        }
    }
}
