/*
 * An Exception subtype with one constructor that takes a message.
 */
using System;

namespace Galvelin.Connectivity.Settings.Exceptions
{
    public class NewerStorageVersionException : Exception
    {
        public NewerStorageVersionException(string message) : base(message) { }
    }
}
