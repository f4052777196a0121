/*
 * Wraps a license manager for the application: it exposes trial status and the organization
 * license codes from the manager's last validation result, runs validation through a replaceable
 * validation service, and copies proxy settings into the manager. The constructor subscribes to
 * the manager's midnight event and starts its timer, so validation reruns each midnight until
 * Dispose unsubscribes and disposes the manager. A validation that fails or throws exits the
 * application.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galvelin.Common.Licensing;
using Galvelin.Common.Licensing.Services.Contracts;
using Galvelin.Common.Licensing.UI.Services;
using Galvelin.Common.Licensing.UI.Services.Contracts;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Galvelin.Connectivity.Settings;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission.Services
{
    public class LicenseService : ILicenseService, IDisposable
    {
        private readonly ILicenseManager _licenseManager;
        private IValidationLicenseService _validationLicenseService;

        /// <summary>
        /// Reads LastValidationResult, so the value means something only after the manager has
        /// validated at least once.
        /// </summary>
        public bool IsTrial { get { return _licenseManager.LastValidationResult.IsTrial; } }

        public IList<string> OrganizationLicenses { get { return _licenseManager?.LastValidationResult.OrganizationLicenses; } }

        public bool IsPrirotia
        {
            get
            {
                // True only when the license list is present, non-empty and contains the code
                // PF2761.
                if (!OrganizationLicenses.IsNullOrEmpty() && OrganizationLicenses.Contains("PF2761"))
                {
                    return true;
                }

                return false;
            }
        }

        public LicenseService(ILicenseManager licenseManager, IValidationLicenseService validationLicenseService)
        {
            _licenseManager = licenseManager;
            _licenseManager.MidnightValidate += OnMidnightValidateHandler;
            _licenseManager.StartMidnightTimer();

            _validationLicenseService = validationLicenseService;
        }

        public bool ValidateLicense()
        {
            try
            {
                if (!_validationLicenseService.Validate())
                {
                    // Exit is only requested here; false is still returned so that code after this
                    // call can check the result.
                    Application.Exit();
                    return false;
                }

                return true;
            }
            catch (Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());

                MessageBox.Show(@"Sorry for inconvenience. An exception occured. For more information look at application log or contact to system administrator.", @"Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Application.Exit();
                return false;
            }
        }

        public void InitializeValidationLicenseService(Action settingsAction)
        {
            // Replaces the service given to the constructor. Later ValidateLicense calls,
            // including the midnight ones, use this instance.
            _validationLicenseService = new ValidationLicenseService(_licenseManager, AppResourcesHelper.AppName, settingsAction);
        }

        public void ReadLicenseProxySettings()
        {
            var settingsReader = new ConnectivitySettingsFileRepository();
            settingsReader.ReadFromRepository();

            var proxySettings = settingsReader.ConnectivitySettings.ProxySettings;

            var validationSettings = _licenseManager.ValidationSettings;
            validationSettings.UseProxy = proxySettings.IsManualProxySettings;
            validationSettings.ProxyAddress = proxySettings.ManualSettings.Address;
            // A missing port is stored as -1. Address, login and password are copied even when
            // manual proxy settings are off.
            validationSettings.ProxyPort = proxySettings.ManualSettings.Port ?? -1;
            validationSettings.ProxyLogin = proxySettings.ManualSettings.UserName;
            validationSettings.ProxyPassword = proxySettings.ManualSettings.Password;
        }

        public void Dispose()
        {
            _licenseManager.MidnightValidate -= OnMidnightValidateHandler;
            ((IDisposable)_licenseManager).Dispose();
        }

        public void OnMidnightValidateHandler()
        {
            ValidateLicense();
        }
    }
}
