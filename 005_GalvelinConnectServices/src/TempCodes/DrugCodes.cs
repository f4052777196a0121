using Galvelin.Connect.Models;
using Galvelin.Common;

namespace Galvelin.Connect.Services.TempCodes
{
    /// <summary>
    /// Adds no codes of its own and overrides neither code table, so any lookup through it gets
    /// whatever BaseCodes supplies.
    /// </summary>
    public class DrugCodes : BaseCodes
    {
        /// <summary>
        /// Only forwards to the parameterless BaseCodes constructor.
        /// </summary>
        public DrugCodes():base() { }
    }
}
