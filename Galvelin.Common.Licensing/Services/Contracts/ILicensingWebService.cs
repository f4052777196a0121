/*
 * Disposable client of the licensing server. Initialize gives it the address and an optional
 * proxy.
 */
using System;
using System.Net;

namespace Galvelin.Common.Licensing.Services.Contracts
{
    public interface ILicensingWebService : IDisposable
    {
        void Initialize(Uri uri, IWebProxy proxy = null);
        DateTime GetServerDate();
        ValidationResult ValidateOnServer(string licenseKey);
    }
}
