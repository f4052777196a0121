using System;

namespace Galvelin.Connectivity.Core.Parsers.Exceptions
{
    /// <summary>
    /// Exception on parsing server response of type 'Files'.
    /// </summary>
    public class InvalidPoResponseException : Exception
    {
        /// <summary>
        /// Initializes a new InvalidPoResponseException with inner exception.
        /// </summary>
        /// <param name="innerException">Inner exception</param>
        public InvalidPoResponseException(Exception innerException)
            : base("Unexpected response format.", innerException)
        {
        }
    }
}
