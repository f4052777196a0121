/*
 * Builds an ILicenseService for a given IAppSettings instance.
 */
namespace Galvelin.Submission.Services.Interfaces
{
    using Galvelin.Submission.AppSettings;

    public interface ILicenseServiceFactory
    {
        ILicenseService Create(IAppSettings appSettings);
    }
}
