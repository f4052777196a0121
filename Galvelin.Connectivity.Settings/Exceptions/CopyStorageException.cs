/*
 * An Exception subtype built only from a message string.
 */
using System;

namespace Galvelin.Connectivity.Settings.Exceptions
{
    public class CopyStorageException : Exception
    {
        public CopyStorageException(string message) : base(message) { }
    }
}
