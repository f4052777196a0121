/*
 * Overrides the BaseCodes Obtatia lookup for DentalCodes so that it yields no code mappings.
 */
using System.Collections.Generic;

namespace Galvelin.Connect.Services.TempCodes
{
    public partial class DentalCodes : BaseCodes
    {
        protected override IDictionary<string, string> GetObtatiaCodes()
        {
            // Each call builds a new, empty dictionary.
            return new Dictionary<string, string>();
        }
    }
}
