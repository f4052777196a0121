using System;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    /// <summary>
    /// Provides constant strings for XML nodes
    /// </summary>
    public class DxInfoXmlNodes
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DxInfoXmlNodes" /> class.
        /// </summary>
        public DxInfoXmlNodes()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        ///  DxInfo root node
        /// </summary>
        public const string NODE_DX_INFO = "DxInfo";

        /// <summary>
        ///  Dx code type
        /// </summary>
        public const string NODE_TYPE = "Type";

        /// <summary>
        ///  Dx code
        /// </summary>
        public const string NODE_CODE = "Code";
		
        #endregion

    }
}
