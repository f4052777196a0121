/*
 * Creates a new LicensingWebServiceInvoker on each call, wired to an AesHmacCryptoService and an
 * RsaCryptoService; LicenseManager disposes each one after a single use.
 */
using Galvelin.Common.Licensing.Services.Contracts;
using Galvelin.Common.Services.CryptoServices;

namespace Galvelin.Common.Licensing.Services
{
    /// <summary>
    /// Implementation of ILicensingWebServiceFactory.
    /// </summary>
    public class LicensingWebServiceFactory : ILicensingWebServiceFactory
    {
        public ILicensingWebService CreateLicensingWebService()
        {
            return new LicensingWebServiceInvoker(new AesHmacCryptoService(), new RsaCryptoService());
        }
    }
}
