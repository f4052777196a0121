namespace Galvelin.Connect.Services.Repositories.Xml
{
    /// <summary>
    /// Provides constant strings for XML nodes
    /// </summary>
    public class MemberXmlNodes
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MemberXmlNodes" /> class.
        /// </summary>
        public MemberXmlNodes()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        ///  Root element
        /// </summary>
        public const string NODE_MEMBER = "Member";

        /// <summary>
        ///  Member ID
        /// </summary>
        public const string NODE_ID = "ID";

        /// <summary>
        ///  Relationship to related member
        /// </summary>
        public const string NODE_RELATION = "Relation";

        /// <summary>
        ///  Related member id
        /// </summary>
        public const string NODE_RELATION_TO = "RelationTo";

        #endregion

    }
}
