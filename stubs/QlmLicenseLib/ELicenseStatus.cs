// Stand-in for the QlmLicenseLib licence library (commercial, not served by NuGet): the status
// bits LicenseManager reads. Values are this stand-in's own.
using System;

namespace QlmLicenseLib
{
    [Flags]
    public enum ELicenseStatus
    {
        eLicenseStatus_ProductUnknown = 1,
        eLicenseStatus_ProductMismatch = 2,
        eLicenseStatus_FixedMachineMismatch = 4,
        eLicenseStatus_Tampered = 8,
        eLicenseStatus_VersionMismatch = 16,
        eLicenseStatus_Expired = 32
    }
}
