/*
 * An Exception subtype whose sole constructor takes just a message.
 */
using System;

namespace Galvelin.Connectivity.Settings.Exceptions
{
    public class ConnectivitySettingsException : Exception
    {
        public ConnectivitySettingsException(string message) : base(message) { }
    }
}
