using System.Collections.Generic;

namespace Galvelin.Connect.Services.TempCodes
{
    public partial class DiagnosisCodes : BaseCodes
    {
        /// <summary>
        /// No HAAD codes are held locally; the diagnosis codes come from the ICD-10 table.
        /// </summary>
        protected override IDictionary<string, string> GetHaadCodes()
        {
            return new Dictionary<string, string>();
        }
    }
}
