using System;

namespace Galvelin.Connectivity.Core
{
    /// <summary>
    /// Represents a sending direction in Searching Settings.
    /// </summary>
    [Flags]
    public enum SendingDirectionEnum
    {
        /// <summary>
        /// Sent Only.
        /// </summary>
        SentOnly = 0b01,

        /// <summary>
        /// Received Only.
        /// </summary>
        ReceivedOnly = 0b10,
    }
}
