namespace Galvelin.Connectivity.Core.Connectors
{
    using Galvelin.Connectivity.Core.WebServices;
    using Galvelin.Connectivity.Settings;

    /// <summary>
    /// The connector builder for OBTATIA Members services.
    /// </summary>
    public class ObtatiaMembersConnectorBuilder : SoapConnectorBuilder<IObtatiaMembersConnector>
    {
        /// <summary>
        /// Initializes new connector builder without any properties setup.
        /// </summary>
        public ObtatiaMembersConnectorBuilder() : this(new ConnectivitySettingsFileRepository())
        {
        }

        /// <summary>
        /// Initializes new connector builder without any properties setup with given repository.
        /// </summary>
        /// <param name="repository">Connectivity settings  collector.</param>
        public ObtatiaMembersConnectorBuilder(ISettingsRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// Settings may be null here, so WebServiceSettings is read with the null-conditional
        /// operator.
        /// </summary>
        protected override IObtatiaMembersConnector CreateConnectorInstance(IConnectivitySettings settings)
        {
            return new ObtatiaMembersConnector(
                settings,
                () => new ObtatiaMembersWebService(settings?.WebServiceSettings, this.HttpSecurityMode) {Timeout = this.Timeout});
        }
    }
}
