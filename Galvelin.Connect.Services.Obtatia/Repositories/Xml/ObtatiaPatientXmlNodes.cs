/*
 * Holds internal tag-name constants for patient XML elements; the birth date tag here is
 * DateOfBirth, not the BirthDate tag the member register reads.
 */
namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml
{
    internal class ObtatiaPatientXmlNodes
    {
        internal const string NODE_PATIENT = "Patient";
        internal const string NODE_MEMBER_ID = "MemberID";
        internal const string NODE_EMIRATES_ID_NUMBER = "EmiratesIDNumber";
        internal const string NODE_BIRTH_DATE = "DateOfBirth";
        internal const string NODE_WEIGHT = "Weight";
        internal const string NODE_EMAIL = "Email";
    }
}
