/*
 * Resubmission kind; Unspecified (0) makes RootObject.HasResubmission return false.
 */
namespace Galvelin.Connect
{
    public enum ResubmissionTypeEnum
    {
        Unspecified = 0,
        Undefined = Unspecified,
        Legacy = 1,
        Correction = 2,
        InternalComplaint = 3
    }
}
