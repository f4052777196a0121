namespace Galvelin.Connectivity.Core.Connectors
{
    using System;
    using System.ServiceModel;

    using Galvelin.Common.Extensions;
    using Galvelin.Connectivity.Common.Extensions;
    using Galvelin.Connectivity.Core.WebServices;
    using Galvelin.Connectivity.Settings;

    using log4net.Core;

    /// <summary>
    /// The connector builder for Personal Profile services.
    /// </summary>
    public class PersonalProfileConnectorBuilder : SoapConnectorBuilder<IPersonalProfileConnector>, IPersonalProfileConnectorBuilder
    {
        /// <summary>
        /// Null means the date is computed from Arabian time on each build.
        /// </summary>
        private DateTime? _todayDate;
        
        /// <summary>
        /// Initializes new connector builder without any properties setup.
        /// </summary>
        public PersonalProfileConnectorBuilder() : base(new ConnectivitySettingsFileRepository())
        {
            // Only the parameterless constructor switches to message credentials; the repository
            // constructor keeps Transport.
            this.SetHttpSecurityMode(BasicHttpSecurityMode.TransportWithMessageCredential);
        }

        /// <summary>
        /// Initializes new connector builder without any properties setup with given repository.
        /// </summary>
        /// <param name="repository">Connectivity settings  collector.</param>
        public PersonalProfileConnectorBuilder(ISettingsRepository repository) : base(repository)
        {
        }

        private DateTime CalculateArabianTimeNow()
        {
            // The UAE zone under its Windows id, or its IANA id where Windows ids are unknown.
            var arabianTimeZoneInfo = DateTimeZones.UAE_TIME_ZONE;
            return DateTime.UtcNow.FromUtcToLocalDateTime(arabianTimeZoneInfo);
        }

        protected override IPersonalProfileConnector CreateConnectorInstance(IConnectivitySettings settings)
        {
            // The date is fixed when the connector is built, so a long-lived connector keeps that
            // day's date after midnight.
            var targetDate = this._todayDate ?? this.CalculateArabianTimeNow();
            $"Date to use for PP connector is '{targetDate}'".ToLog(Level.Debug);
            return new PersonalProfileConnector(
                settings,
                targetDate,
                () => new PersonalProfileWebService(settings?.WebServiceSettings, this.HttpSecurityMode) {Timeout = this.Timeout});
        }

        /// <summary>
        /// Sets today date to be used while communication Post Office web service.
        /// </summary>
        /// <param name="todayDate">Today date. By Default today date is Arabian Time.</param>
        /// <returns>Current instance of <see cref="IPersonalProfileConnectorBuilder"/>.</returns>
        public IPersonalProfileConnectorBuilder SetTodayDate(DateTime? todayDate)
        {
            $"Set today date for PP connector as {todayDate}".ToLog(Level.Debug);
            this._todayDate = todayDate;
            return this;
        }
    }
}
