using System;

namespace Galvelin.Submission.Exceptions
{
    /// <summary>
    /// Custom exceptions for program specific data submission exceptions
    /// </summary>
    public class SubmissionException :  Exception
    {
        /// <summary>
        /// Pass the caught exception here so callers can still inspect the cause.
        /// </summary>
        public SubmissionException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public SubmissionException(string message) : base(message)
        {
        }
    }
}
