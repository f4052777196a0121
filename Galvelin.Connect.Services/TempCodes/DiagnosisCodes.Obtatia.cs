/*
 * Supplies the Obtatia diagnosis code table by returning the dictionary that DiagnosisCodesICD10
 * provides.
 */
using System.Collections.Generic;
using Galvelin.Connect.TempCodes;

namespace Galvelin.Connect.Services.TempCodes
{
    public partial class DiagnosisCodes : BaseCodes
    {
        /// <summary>
        /// Overrides the BaseCodes hook, passing the ICD-10 result through with no filtering or
        /// merging.
        /// </summary>
        protected override IDictionary<string, string> GetObtatiaCodes()
        {
            return DiagnosisCodesICD10.GetObtatiaCodes();
        }
    }
}
