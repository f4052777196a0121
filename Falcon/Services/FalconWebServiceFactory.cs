using Falcon.Services.Contracts;

namespace Falcon.Services
{
    /// <summary>
    /// Represents the factory methods for <seealso cref="IFalconWebService" />. Thread-safe.
    /// </summary>
    internal class FalconWebServiceFactory : IFalconWebServiceFactory
    {
        /// <summary>
        /// Methods for creating instances of <seealso cref="IFalconWebService" />.
        /// </summary>
        public IFalconWebService CreateFalconWebService()
        {
            // A new invoker is returned on each call, so callers own it and dispose it.
            return new FalconWebServiceInvoker();
        }
    }
}
