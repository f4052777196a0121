using System;

namespace Galvelin.Connectivity.Core.Exceptions
{
    /// <summary>
    /// Exception which is thrown if the web service cannot be set up or reached.
    /// </summary>
    public class WebServiceException : Exception
    {
        /// <summary>
        /// Initializes a new WebServiceException.
        /// </summary>
        /// <param name="message">The error message to display</param>
        public WebServiceException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new WebServiceException with inner exception.
        /// </summary>
        /// <param name="message">The error message to display</param>
        /// <param name="innerException">Inner exception</param>
        public WebServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
