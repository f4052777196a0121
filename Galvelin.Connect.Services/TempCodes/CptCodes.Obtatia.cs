using System.Collections.Generic;

namespace Galvelin.Connect.Services.TempCodes
{
    public partial class CptCodes : BaseCodes
    {
        /// <summary>
        /// No OBTATIA codes are held for this family, so the table is empty.
        /// </summary>
        protected override IDictionary<string, string> GetObtatiaCodes()
        {
            return new Dictionary<string, string>();
        }
    }
}
