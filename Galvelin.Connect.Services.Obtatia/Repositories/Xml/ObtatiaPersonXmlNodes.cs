/*
 * Adds public tag-name constants for Obtatia person XML to the PersonXmlNodes base.
 * MemberRegisterXmlRepository reads each of them for person fields and reuses NODE_EMAIL for
 * establishments. Because these are const, their values are compiled into code that uses them.
 */
using Galvelin.Connect.Services.Repositories.Xml;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml
{
    public class ObtatiaPersonXmlNodes : PersonXmlNodes
    {
        public const string NODE_SECOND_NAME = "SecondName";
        public const string NODE_FAMILY_NAME = "FamilyName";
        public const string NODE_MARITAL_STATUS = "MaritalStatus";
        public const string NODE_EMAIL = "Email";
        public const string NODE_EMIRATE = "Emirate";
        public const string NODE_RESIDENTIAL_LOCATION = "ResidentialLocation";
        public const string NODE_WORK_LOCATION = "WorkLocation";
        public const string NODE_SALARY = "Salary";
        public const string NODE_COMMISSION = "Commission";
        public const string NODE_UID_NUMBER = "UIDNumber";
    }
}
