/*
 * Checks that the licence service built the way the program builds it rejects any key when no
 * licence server can be reached. The constructor creates the service through
 * LicenseServiceFactory, reaches its private ILicenseManager by reflection, and points the
 * manager's web service at a loopback port with no listener. Each test stores a key (none, a
 * literal key, or one typed into the LicenseEnterPresenter through a view test double), runs
 * validation, and checks the failed result and its message. Dispose stores an empty LicenseInfo so
 * no key is left in the settings file.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using Galvelin.Common.Licensing.Entities;
using Galvelin.Common.Licensing.Services.Contracts;
using Galvelin.Common.Licensing.UI.Entities;
using Galvelin.Common.Licensing.UI.Presenters;
using Galvelin.Common.Licensing.UI.WinForms.Views.Contracts;
using Galvelin.Submission.Services;
using Galvelin.Submission.Services.Interfaces;
using Xunit;

namespace Galvelin.Tests.Licensing
{
    /// <summary>
    /// The licence check as the program builds it (LicenseServiceFactory over the program's
    /// settings file): every key is refused.
    /// </summary>
    public class LicenseGateTests : IDisposable
    {
        private readonly ILicenseService _licenseService;
        private readonly ILicenseManager _licenseManager;

        public LicenseGateTests()
        {
            _licenseService = new LicenseServiceFactory().Create(new Submission.AppSettings.AppSettings());
            // The manager is read from the private field "_licenseManager" of LicenseService. If
            // that field does not exist, GetField returns null and GetValue throws
            // NullReferenceException in the constructor.
            _licenseManager = (ILicenseManager)typeof(LicenseService)
                .GetField("_licenseManager", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(_licenseService);
            // The licence server is due for a check: point it at a closed port on this machine.
            _licenseManager.ValidationSettings.WebServiceUrl = $"http://127.0.0.1:{GetClosedPort()}/LicensingWebService.asmx";
        }

        public void Dispose()
        {
            // An empty LicenseInfo overwrites whatever key the test stored, before the service is
            // disposed.
            _licenseManager.LicenseInfoProvider.SaveLicenseInfo(new LicenseInfo());
            _licenseService.Dispose();
        }

        [Theory]
        [InlineData(null)]
        [InlineData("ABCD-EFGH-IJKL-MNOP")]
        public void TrialAndStoredKeysAreInvalid(string storedKey)
        {
            // The key is stored first because Validate reads it back through LicenseInfoProvider.
            _licenseManager.LicenseInfoProvider.SaveLicenseInfo(new LicenseInfo { LicenseKey = storedKey });

            var result = _licenseManager.Validate();

            Assert.False(result.IsValid);
            Assert.False(result.IsTrial);
            Assert.False(string.IsNullOrWhiteSpace(result.Message));
            // Assert.Same checks that the manager keeps this exact result object as its last
            // result, not a copy.
            Assert.Same(result, _licenseManager.LastValidationResult);
        }

        [Fact]
        public async Task KeyTypedIntoEnterPresenterIsStoredAndRefused()
        {
            var view = new LicenseEnterViewDouble();
            // The presenter is disposed only after the awaited validation has finished, inside the
            // using block.
            using (new LicenseEnterPresenter(view, _licenseManager, "Galvelin Submission"))
            {
                // The padding is deliberate: the stored key asserted below has no spaces, so the
                // presenter trims before saving.
                view.LicenseKey = " QRST-UVWX-YZ12-3456 ";
                await view.RaiseValidateLicense();
            }

            Assert.Equal("QRST-UVWX-YZ12-3456", _licenseManager.LicenseInfoProvider.GetLicenseInfo().LicenseKey);
            Assert.Equal(ValidationStatusIconsEnum.Error, view.StatusPicture);
            Assert.False(view.IsValid);
            Assert.False(string.IsNullOrWhiteSpace(view.StatusMessage));
            Assert.Equal(_licenseManager.LastValidationResult.Message, view.StatusMessage);
        }

        /// <summary>
        /// Binding to port 0 makes the OS pick a free loopback port. Reading it and stopping the
        /// listener leaves a port that is closed unless another process takes it in the meantime.
        /// </summary>
        private static int GetClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private sealed class LicenseEnterViewDouble : ILicenseEnterView
        {
            public event ValidateLicenseHandler ValidateLicense;
            public event InitializeLicenseEnterHandler Initialize;

            public string LicenseKey { get; set; }
            public IList<string> OrganizationLicenses { get; set; }
            public ValidationStatusIconsEnum StatusPicture { get; set; }
            public string StatusMessage { get; set; }
            public bool IsValid { get; set; }
            public bool IsUpdateMode { get; private set; }

            /// <summary>
            /// Raising the event runs whatever handler the presenter attached and returns its Task
            /// so the test can await it. With no handler attached the delegate is null and the call
            /// throws NullReferenceException.
            /// </summary>
            public Task RaiseValidateLicense() => ValidateLicense();

            public void SetSettingsAction(Action settingsAction) { }
            public void SetUpdateMode() => IsUpdateMode = true;
            public void SetProductName(string productName) { }
        }
    }
}
