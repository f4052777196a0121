/*
 * An Exception subtype carrying just the message it is given.
 */
using System;

namespace Galvelin.Connectivity.Settings.Exceptions
{
    public class SearchSettingsException : Exception
    {
        public SearchSettingsException(string message) : base(message) { }
    }
}
