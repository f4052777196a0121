using System.Linq;

namespace Galvelin.Connectivity.Core
{
    /// <summary>
    /// Represents a Search Id mode can be with custom settings of SearchingSettings object - Default, (SinceLastDownload) or all transactions from date range.
    /// </summary>
    public enum SearchingModeEnum
    {
        /// <summary>
        /// All search parameters of will be used from searching settings.
        /// </summary>
        Default = 0,

        /// <summary>
        /// All transactions from date range will returned for the given settings.
        /// </summary>
        AllTransactionsFromDateRange = 1
    }
}
