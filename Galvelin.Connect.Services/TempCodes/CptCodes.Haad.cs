/*
 * Overrides the Haad code lookup for CPT codes with an empty mapping.
 */
using System.Collections.Generic;

namespace Galvelin.Connect.Services.TempCodes {
    /// <summary>
    /// CPT codes
    /// </summary>
    public partial class CptCodes:BaseCodes {
        protected override IDictionary<string, string> GetHaadCodes() {
            // Each call builds a new empty dictionary, so a caller's changes never reach later
            // calls.
            return new Dictionary<string,string>();
        }
    }
}
