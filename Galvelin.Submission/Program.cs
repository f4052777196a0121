using System;
using System.IO;
using System.Windows.Forms;
using Falcon;
using Falcon.Services;
using Galvelin.Common.Entities;
using Galvelin.Common.Services;
using Galvelin.Common.UI.WinForms.Helpers;
using Galvelin.Connectivity.Core.Connectors;
using Galvelin.Connectivity.Settings;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Presenters;
using Galvelin.Submission.PRIROTIA.Mappings;
using Galvelin.Submission.Repositories;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Services;
using Galvelin.Submission.Services.Excel;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.Services.Patterns;
using Galvelin.Submission.Services.Transactions;
using Galvelin.Submission.Services.Transactions.Split;
using Galvelin.Submission.UI.Forms;
using Galvelin.Submission.UI.PostOfficeLogins;
using Galvelin.Submission.UI.Views;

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
                // The "Settings" link of the licence form shows the settings form; the proxy the
                // licence server is reached through is read again after the settings are changed.
                licenseService.InitializeValidationLicenseService(() =>
                {
                    using (var settingsForm = new SettingsForm())
                        settingsForm.ShowDialog();
                    licenseService.ReadLicenseProxySettings();
                });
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
        /// What follows the licence check, built from the checked licence: the services, the
        /// codes updater and the main window, whose presenter exists before it is shown.
        /// </summary>
        public static void Run(ILicenseService licenseService)
        {
            LoggingService.Log.Info("The license has been accepted.");

            var appSettings = new AppSettings.AppSettings();
            var licenseValidationService = new LicenseValidationService(licenseService);
            var fileFolderService = new FileFolderService();
            var verificationErrors = new VerificationErrorsRepository();
            var validationErrors = new ValidationErrorsRepository();
            var personalProfileService = new DohPersonalProfileService(
                new PersonalProfileConnectorBuilder().BuildWithCustomConnectivitySettings(
                    GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings),
                validationErrors);
            var transactionService = new TransactionService(new TransactionFactory(), new FilePattens(),
                new ExcelFileManager(), fileFolderService, licenseService, licenseValidationService,
                personalProfileService, new TransactionSplitter(), new ValidationService(), appSettings,
                verificationErrors, validationErrors);

            // The codes are kept in the Falcon data folder, which the updater expects to exist.
            Directory.CreateDirectory(CommonConstants.PATH_TO_DATA_FILES);
            var codesUpdater = new CodesUpdater(CreateCodesUpdateSettings());

            AutoMapperConfigurationHelper.Configure();

            using (var mainView = new MainView())
            using (new MainPresenter(mainView, licenseValidationService, fileFolderService, transactionService,
                       codesUpdater, appSettings))
            using (var mainForm = new MainForm(mainView, licenseService))
            {
                Application.Run(mainForm);
            }
        }

        /// <summary>
        /// The Falcon service from the program's settings, reached through the proxy of the
        /// connectivity settings.
        /// </summary>
        private static CodesUpdateSettings CreateCodesUpdateSettings()
        {
            IProxySettings proxySettings = ProxySettingsHelper.GetSettings();
            return new CodesUpdateSettings
            {
                WebServiceUrl = AppSettings.Settings.Default.FalconWebServiceUrl,
                PageSize = AppSettings.Settings.Default.FalconPageSize,
                UseProxy = proxySettings.IsManualProxySettings,
                ProxyAddress = proxySettings.ManualSettings.Address,
                ProxyPort = proxySettings.ManualSettings.Port ?? -1,
                ProxyLogin = proxySettings.ManualSettings.UserName,
                ProxyPassword = proxySettings.ManualSettings.Password,
                BypassLocal = proxySettings.ManualSettings.BypassLocal
            };
        }
    }
}
