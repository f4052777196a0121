using Galvelin.Common;

namespace Galvelin.Connect.Services.TempCodes
{
    /// <summary>
    /// Adds no codes of its own: both code tables are empty.
    /// </summary>
    public partial class DrugCodes : BaseCodes
    {
        /// <summary>
        /// Only forwards to the parameterless BaseCodes constructor.
        /// </summary>
        public DrugCodes():base() { }
    }
}
