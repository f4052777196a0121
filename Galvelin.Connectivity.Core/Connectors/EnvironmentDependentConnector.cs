namespace Galvelin.Connectivity.Core.Connectors
{
    using System.Collections.Generic;

    using Galvelin.Connect;
    using Galvelin.Connectivity.Core.WebServices;
    using Galvelin.Connectivity.Settings;

    /// <summary>
    /// The base for connectors ehich depends on the specific environment.
    /// </summary>
    /// <typeparam name="T">Generic type of a class implements <see cref="IWebServiceResource"/> interface.</typeparam>
    internal class EnvironmentDependentConnector<T> : BaseConnector<T> where T : IWebServiceResource
    {
        protected EnvironmentDependentConnector(IConnectivitySettings settings) : base(settings)
        {
        }

        /// <summary>
        /// Set by derived constructors; IsEnvironmentValid throws NullReferenceException if it was
        /// never set.
        /// </summary>
        protected internal HashSet<PostOfficeEnvironmentTypeEnum> SupportedPostOfficeTypes { get; protected set; }
        
        /// <summary>
        /// True only for environments listed in SupportedPostOfficeTypes.
        /// </summary>
        protected internal bool IsEnvironmentValid(PostOfficeEnvironmentTypeEnum env)
        {
            return this.SupportedPostOfficeTypes.Contains(env);
        }
    }
}
