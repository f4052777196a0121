/*
 * An exception type that carries a message and, optionally, the exception that caused it.
 */
using System;

namespace Galvelin.Submission.Exceptions
{
    public class SubmissionDatabaseException :  Exception
    {
        /// <summary>
        /// The causing exception stays reachable through InnerException.
        /// </summary>
        public SubmissionDatabaseException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public SubmissionDatabaseException(string message) : base(message)
        {
        }
    }
}
