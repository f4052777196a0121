/*
 * Overrides the BaseCodes Haad lookup so that it yields no codes.
 */
using System.Collections.Generic;

namespace Galvelin.Connect.Services.TempCodes
{
    public partial class HcpcsCodes : BaseCodes
    {
        protected override IDictionary<string, string> GetHaadCodes()
        {
            // Each call builds a new, empty dictionary.
            return new Dictionary<string, string>();
        }
    }
}
