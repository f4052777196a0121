/*
 * An Exception subtype built from a message and nothing more.
 */
using System;

namespace Galvelin.Connectivity.Settings.Exceptions
{
    public class SettingsFileNotFoundException : Exception
    {
        public SettingsFileNotFoundException(string message) : base(message) { }
    }
}
