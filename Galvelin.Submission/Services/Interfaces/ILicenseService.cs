/*
 * Disposable license state (trial, organization licenses, IsPrirotia) with initialization through
 * a settings callback, license validation and proxy reading.
 */
using System;
using System.Collections.Generic;

namespace Galvelin.Submission.Services.Interfaces {
    public interface ILicenseService : IDisposable {
        bool IsTrial { get; }
        IList<string> OrganizationLicenses { get; }
        bool IsPrirotia { get; }

        void InitializeValidationLicenseService(Action settingsAction);
        bool ValidateLicense();
        void ReadLicenseProxySettings();
    }
}
