/*
 * Diagnosis roles; Primary is another name for Principal, and 0 means none given.
 */
namespace Galvelin.Connect
{
    public enum DohDiagnosisTypeEnum
    {
        Unspecified = 0,
        Undefined = Unspecified,
        Principal = 1,
        Primary = Principal,
        Secondary = 2,
        Admitting = 3,
        ReasonForVisit = 4
    }
}
