/*
 * Contract with one parameterless Validate call that returns a boolean result.
 */
namespace Galvelin.Common.Licensing.UI.Services.Contracts
{
    public interface IValidationLicenseService
    {
    	bool Validate();
    }
}
