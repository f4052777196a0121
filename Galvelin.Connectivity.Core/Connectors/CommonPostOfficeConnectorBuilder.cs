namespace Galvelin.Connectivity.Core.Connectors
{
    using System;

    using Galvelin.Common.Extensions;
    using Galvelin.Connect;
    using Galvelin.Connectivity.Common.Constants;
    using Galvelin.Connectivity.Settings;

    /// <summary>
    /// The builder of connectors for both Post Office usages.
    /// </summary>
    public class CommonPostOfficeConnectorBuilder : BaseConnectorBuilder<IPostOfficeConnector>, IPostOfficeConnectorBuilder<IPostOfficeConnector>
    {
        /// <summary>
        /// int.MaxValue is a sentinel for "not set", checked in CreateConnectorInstance.
        /// </summary>
        private PostOfficeEnvironmentTypeEnum _postOfficeEnvironmentType;

        /// <summary>
        /// Initializes new connector builder without any properties setup.
        /// </summary>
        public CommonPostOfficeConnectorBuilder() : this(new ConnectivitySettingsFileRepository())
        {
        }
        
        /// <summary>
        /// Initializes new connector builder without any properties setup with given repository.
        /// </summary>
        /// <param name="repository">Connectivity settings  collector.</param>
        public CommonPostOfficeConnectorBuilder(ISettingsRepository repository) : base(repository)
        {
            // Already checked by the base constructor; this repeat only adds a clearer message.
            repository.ThrowIfNull(nameof(repository), "Cannot build common PostOfficeConnector builder as repository object is not provided.");

            this._postOfficeEnvironmentType = (PostOfficeEnvironmentTypeEnum)int.MaxValue;
        }

        protected override IPostOfficeConnector CreateConnectorInstance(IConnectivitySettings settings)
        {
            // Building before ForPostOfficeEnvironmentType is called fails here with an
            // ArgumentException.
            if ((int) this._postOfficeEnvironmentType == int.MaxValue)
            {
                throw new ArgumentException($@"PostOffice environment type is not set up properly. Use property {nameof(this.ForPostOfficeEnvironmentType)}.");
            }

            // The lists are checked in order DOH, OBTATIA, KSA, so an environment in more than one
            // list goes to the first match.
            if (SupportedPostOfficeEnvironments.ByDoh.Contains(this._postOfficeEnvironmentType))
            {
                // The inner builder uses its own defaults: the repository it creates, Transport
                // security and a five-minute timeout; this builder's Timeout is not passed on.
                return new DohPostOfficeConnectorBuilder().BuildWithCustomConnectivitySettings(settings);
            }

            if (SupportedPostOfficeEnvironments.ByObtatia.Contains(this._postOfficeEnvironmentType))
            {
                return new ObtatiaPostOfficeConnectorBuilder().BuildWithCustomConnectivitySettings(settings);
            }

            if (SupportedPostOfficeEnvironments.ByKsa.Contains(this._postOfficeEnvironmentType))
            {
                return new KsaPostOfficeConnectorBuilder().BuildWithCustomConnectivitySettings(settings);
            }

            throw new ArgumentException($@"The environment '{this._postOfficeEnvironmentType.ToPostOfficeEnvironmentTypeAsString()}' not supported by Connectivity Framework.");
        }

        /// <summary>
        /// Sets target environment.
        /// Mandatory step.
        /// </summary>
        /// <param name="postOfficeType">Type of the Post Office environment.</param>
        /// <returns>Current instance to be able to use fluent style of code.</returns>
        public CommonPostOfficeConnectorBuilder ForPostOfficeEnvironmentType(PostOfficeEnvironmentTypeEnum postOfficeType)
        {
            this._postOfficeEnvironmentType = postOfficeType;
            return this;
        }
    }
}
