/*
 * An Exception subtype whose only constructor takes a message.
 */
using System;

namespace Galvelin.Connectivity.Settings.Exceptions
{
    public class StorageException : Exception
    {
        public StorageException(string message) : base(message) { }
    }
}
