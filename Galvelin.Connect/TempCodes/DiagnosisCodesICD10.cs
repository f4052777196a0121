using System.Collections.Generic;

namespace Galvelin.Connect.TempCodes
{
    /// <summary>
    /// The ICD-10 diagnosis code table for OBTATIA, code to description. No table is shipped with
    /// the program, so it is empty.
    /// </summary>
    public static class DiagnosisCodesICD10
    {
        public static IDictionary<string, string> GetObtatiaCodes()
        {
            return new Dictionary<string, string>();
        }
    }
}
