using System;
using System.Linq;

namespace Galvelin.Connectivity.Core
{
    /// <summary>
    /// Represents a list of possible download status.
    /// </summary>
    [Flags]
    public enum DownloadStatusEnum
    {
        /// <summary>
        /// New transaction file (was not downloaded from SearchIds).
        /// </summary>
        New = 0b01,

        /// <summary>
        /// Transaction file was downloaded - using SearchIds method.
        /// </summary>
        Downloaded = 0b10
    }
}
