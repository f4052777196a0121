/*
 * Builds the license service. It picks validation settings by edition, loads the stored license
 * info, and wraps a license manager for the product in a UI validation service. The KSA edition
 * validates without a web service, and its stored license info is replaced from embedded resources
 * on every call.
 */
using System;
using System.Collections.Generic;
using Galvelin.Common.Services.CryptoServices;
using Galvelin.Common.Licensing.Entities;
using Galvelin.Common.Licensing.Services;
using Galvelin.Common.Licensing.UI.Services;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission.Services
{
  public class LicenseServiceFactory : ILicenseServiceFactory
  {
    private const string ProductName = "Galvelin Submission";
    private const string DefaultTrialLicenseKey = @"TRIAL-LICENSE-KEY-PLACEHOLDER";

    public ILicenseService Create(IAppSettings appSettings)
    {
      ValidationSettings validationSettings;
      // Only the non-KSA settings set a web service URL and turn on server checks, including a
      // server time check, with a ServerCheckDays of 1.
      if (appSettings.IsKsaVersion)
      {
        validationSettings = new ValidationSettings
        {
          DefaultTrialKey = DefaultTrialLicenseKey
        };
      }
      else
      {
        validationSettings = new ValidationSettings
        {
          DefaultTrialKey = DefaultTrialLicenseKey,
          WebServiceUrl =
            @"https://licensing.example/LicenseManager/LicensingWebService.asmx",
          CheckOnServer = true,
          CheckServerTime = true,
          ServerCheckDays = 1
        };
      }
      var cryptoService = new AesHmacCryptoService();
      var licenseInfoProvider = new LicenseInfoProvider(AppSettings.Settings.Default, cryptoService);
      var licenseInfo = licenseInfoProvider.GetLicenseInfo();
      // Overwrites the saved key, organization licenses and last server check time before the
      // manager is built, so the provider already holds these values when it is passed to the
      // manager.
      if (appSettings.IsKsaVersion)
      {
        licenseInfo.LastServerCheck = new DateTime(2018, 4, 5, 12, 0, 0);
        licenseInfo.LicenseKey = Resources.KsaLicenseInfoResources.LicenseKey;
        licenseInfo.OrganizationLicenses = new List<string> { Resources.KsaLicenseInfoResources.OrganizationLicenses };
        licenseInfoProvider.SaveLicenseInfo(licenseInfo);
      }
      var licenseLicenseManager = new LicenseManager(
             new ProductInfo
             {
               Id = 9,
               Name = ProductName,
               EncryptionKey = "ENCRYPTION-KEY-PLACEHOLDER",
               PublicKey = "PUBLIC-KEY-PLACEHOLDER",
               Guid = "{00000000-0000-0000-0000-000000000000}",
               MajorVersion = 1,
               MinorVersion = 1
             },
             validationSettings,
             licenseInfoProvider,
             new LicensingWebServiceFactory());

      // The returned service pairs the manager with a UI validation service labelled with the
      // application name.
      var uiLicense = new ValidationLicenseService(licenseLicenseManager, Helper.AppResourcesHelper.AppName);
      return new LicenseService(licenseLicenseManager, uiLicense);
    }
  }
}
