/*
 * Contract for validating the licence of ProductInfo under ValidationSettings. It keeps the last
 * result and starts or stops the timer behind MidnightValidate.
 */
using Galvelin.Common.Licensing.Entities;

namespace Galvelin.Common.Licensing.Services.Contracts
{
    public interface ILicenseManager
    {
        ValidationSettings ValidationSettings { get; set; }
        ProductInfo ProductInfo { get; }
        ValidationResult LastValidationResult { get; }
        ILicenseInfoProvider LicenseInfoProvider { get; }

        event MidnightValidateEventHandler MidnightValidate;

        ValidationResult Validate(bool ignoreLastServerCheck = false, bool ignoreTrustedCustomer = false);
        void StartMidnightTimer();
        void StopMidnightTimer();
    }
}
