using System;
using System.Windows.Forms;
using Galvelin.Common.Entities;
using Galvelin.Common.Services;
using Galvelin.Common.UI.WinForms.Helpers;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Services;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission
{
    /// <summary>
    /// Starts the program: logging, message dialogs, settings, then the licence check. Only a
    /// licence that passes the check leads on to Run.
    /// </summary>
    public static class Program
    {
        [STAThread]
        private static void Main()
        {
            LoggingService.Init(LoggingAppenderType.FileAppender);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MessageDialog.Init(AppResourcesHelper.AppName, GlobalResources.GS);
            var appSettings = new AppSettings.AppSettings();

            using (ILicenseService licenseService = new LicenseServiceFactory().Create(appSettings))
            {
                // The "Settings" link of the licence form: the proxy the licence server is
                // reached through is read again after the settings are changed.
                licenseService.InitializeValidationLicenseService(licenseService.ReadLicenseProxySettings);
                licenseService.ReadLicenseProxySettings();
                // ValidateLicense calls Application.Exit itself on a refusal; Main must still
                // leave here, since no message loop runs yet.
                if (!licenseService.ValidateLicense())
                {
                    return;
                }

                Run(licenseService);
            }
        }

        /// <summary>
        /// What follows the licence check, built from the checked licence.
        /// </summary>
        public static void Run(ILicenseService licenseService)
        {
            LoggingService.Log.Info("The license has been accepted.");
        }
    }
}
