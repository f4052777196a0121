/*
 * Factory for licensing web service clients, which are IDisposable.
 */
namespace Galvelin.Common.Licensing.Services.Contracts
{
    public interface ILicensingWebServiceFactory
    {
        ILicensingWebService CreateLicensingWebService();
    }
}
