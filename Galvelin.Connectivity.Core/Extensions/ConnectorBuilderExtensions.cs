using Galvelin.Connect;
using Galvelin.Connectivity.Core.Connectors;
using Galvelin.Connectivity.Settings;

namespace Galvelin.Connectivity.Core.Extensions
{
    /// <summary>
    /// Builder extensions.
    /// </summary>
    public static class ConnectorBuilderExtensions
    {
        /// <summary>
        /// Gets a builder for Post Office connector.
        /// </summary>
        /// <param name="env">Post office environment type</param>
        /// <param name="repository">Settings repository</param>
        /// <returns>A builder instance</returns>
        public static CommonPostOfficeConnectorBuilder GetPostOfficeConnectorBuilder(this PostOfficeEnvironmentTypeEnum env,
            ISettingsRepository repository = null)
        {
            // With no repository given, settings come from the connectivity settings file.
            if (repository == null)
            {
                repository = new ConnectivitySettingsFileRepository();
            }
            // The builder is bound to the environment here, so callers need not set it again.
            return new CommonPostOfficeConnectorBuilder(repository).ForPostOfficeEnvironmentType(env);
        }
    }
}
