/*
 * Kinds of DOH authorization request that a DohRootObject's Type can hold; 0 means none given.
 */
namespace Galvelin.Connect
{
    public enum DohAuthorizationTypeEnum
    {
        None = 0,
        Undefined = None,
        Eligibility = 1,
        Authorization = 2,
        Cancellation = 3,
        Extension = 4,
        StatusInquiry = 5,
        ePrescription = 6
    }
}
