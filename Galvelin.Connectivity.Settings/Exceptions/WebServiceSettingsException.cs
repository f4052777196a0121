/*
 * An Exception subtype with a single constructor taking a message.
 */
using System;

namespace Galvelin.Connectivity.Settings.Exceptions
{
    public class WebServiceSettingsException : Exception
    {
        public WebServiceSettingsException(string message) : base(message) { }
    }
}
