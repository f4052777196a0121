using Galvelin.Connect;

namespace Galvelin.Connectivity.Core.Exceptions
{
    /// <summary>
    /// Exception which is thrown if the expected post office type hadn't been set.
    /// </summary>
    public class ExpectedPostOfficeTypeException : BuildWebServiceException
    {
        /// <summary>
        /// Initializes a new ExpectedPostOfficeTypeException.
        /// </summary>
        /// <param name="message">The error message to display</param>
        public ExpectedPostOfficeTypeException(string message)
            : base(message)
        {
        }
    }
}
