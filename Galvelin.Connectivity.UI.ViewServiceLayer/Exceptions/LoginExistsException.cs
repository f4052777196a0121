using System;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Exceptions
{
    /// <summary>
    /// Thrown when a login with the same name already exists for the same post office environment.
    /// </summary>
    public class LoginExistsException : Exception
    {
        public LoginExistsException(string message) : base(message)
        {
        }
    }
}
