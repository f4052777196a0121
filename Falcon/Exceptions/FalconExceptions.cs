using System;

namespace Falcon.Exceptions
{
    /// <summary>
    /// A statement against a code set database failed; the message holds the statement.
    /// </summary>
    public class FalconDatabaseException : Exception
    {
        public FalconDatabaseException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A code type has no data file or record type.
    /// </summary>
    public class UnsupportedCodeTypeException : Exception
    {
        public UnsupportedCodeTypeException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A cached repository could not load its codes; the inner exception is the load failure.
    /// </summary>
    public class CacheLoadException : Exception
    {
        public CacheLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// An operation failed after all its attempts; the inner exception is the last failure.
    /// </summary>
    public class FailedOperationException : Exception
    {
        public FailedOperationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
