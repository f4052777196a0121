/*
 * Exception type built only from a message, passed to the base Exception.
 */
using System;

namespace Galvelin.Connectivity.Common.Exceptions
{
    public class LoginException : Exception
    {
        public LoginException(string message) : base(message) { }
    }
}
