/*
 * Contract for a license entry view: a settable key, organization licenses and status display,
 * plus two events whose handlers return Task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galvelin.Common.Licensing.UI.Entities;

namespace Galvelin.Common.Licensing.UI.WinForms.Views.Contracts
{

    public interface ILicenseEnterView
    {
        event ValidateLicenseHandler ValidateLicense;
        event InitializeLicenseEnterHandler Initialize;
        string LicenseKey { get; set; }
        IList<string> OrganizationLicenses { get; set; }

        ValidationStatusIconsEnum StatusPicture { get; set; }
        string StatusMessage { get; set; }
        bool IsValid { get; set; }
        bool IsUpdateMode { get; }

        void SetSettingsAction(Action settingsAction);
        void SetUpdateMode();
        void SetProductName(string productName);
    }

    /// <summary>
    /// Returning Task lets the view await a handler, but a delegate with several subscribers hands
    /// back only the last one's Task.
    /// </summary>
    public delegate Task ValidateLicenseHandler();
    public delegate Task InitializeLicenseEnterHandler();
}
