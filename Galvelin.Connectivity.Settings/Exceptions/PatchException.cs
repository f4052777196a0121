/*
 * An Exception subtype whose single constructor passes a message on.
 */
using System;

namespace Galvelin.Connectivity.Settings.Exceptions
{
    public class PatchException : Exception
    {
        public PatchException(string message) : base(message) { }
    }
}
