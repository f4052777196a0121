/*
 * Contract for reading and saving the customer's LicenseInfo.
 */
using Galvelin.Common.Licensing.Entities;

namespace Galvelin.Common.Licensing.Services.Contracts
{
    public interface ILicenseInfoProvider
    {
        LicenseInfo GetLicenseInfo();
        void SaveLicenseInfo(LicenseInfo licenseInfo);
    }
}
