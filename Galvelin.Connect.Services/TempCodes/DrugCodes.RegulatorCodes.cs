using System.Collections.Generic;

namespace Galvelin.Connect.Services.TempCodes
{
    public partial class DrugCodes : BaseCodes
    {
        /// <summary>
        /// No HAAD drug codes are held locally, so the table is empty.
        /// </summary>
        protected override IDictionary<string, string> GetHaadCodes()
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// No OBTATIA drug codes are held locally, so the table is empty.
        /// </summary>
        protected override IDictionary<string, string> GetObtatiaCodes()
        {
            return new Dictionary<string, string>();
        }
    }
}
