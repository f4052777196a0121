using Galvelin.Connect.Services.Repositories.Xml;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    /// <summary>
    /// Provides constant strings for XML nodes specific to the DOH provider
    /// </summary>
    public class DohClaimXmlNodes : ClaimXmlNodes
    {
        #region Constructor

        #endregion

        #region Properties

        /// <summary>
        ///  VAT amount
        /// </summary>
        public const string NODE_VAT = "VAT";

        #endregion

    }
}
