using Galvelin.Connect;

namespace Galvelin.Connectivity.Core.Exceptions
{
    /// <summary>
    /// Exception which is thrown if the web service is not builded.
    /// </summary>
    public class BuildWebServiceException : WebServiceException
    {
        /// <summary>
        /// Initializes a new BuildWebServiceException.
        /// </summary>
        /// <param name="message">The error message to display</param>
        public BuildWebServiceException(string message)
            : base(message)
        {
        }
    }
}
