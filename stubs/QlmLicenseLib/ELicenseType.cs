// Stand-in for the QlmLicenseLib licence library (commercial, not served by NuGet): the licence
// types LicenseManager reads.
namespace QlmLicenseLib
{
    public enum ELicenseType
    {
        eLicenseType_None = 0,
        eLicenseType_Day_Concurrent = 1
    }
}
