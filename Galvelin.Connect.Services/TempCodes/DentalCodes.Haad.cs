using System.Collections.Generic;

namespace Galvelin.Connect.Services.TempCodes
{
    public partial class DentalCodes : BaseCodes
    {
        /// <summary>
        /// No HAAD codes are held for this family, so the table is empty.
        /// </summary>
        protected override IDictionary<string, string> GetHaadCodes()
        {
            return new Dictionary<string, string>();
        }
    }
}
