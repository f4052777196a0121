/*
 * Read-mostly application settings plus Save. Settings.Default holds the same names, but there
 * DefaultPostOfficeLogins is a string and Proxy is JSON text.
 */
namespace Galvelin.Submission.AppSettings {
    using System.Collections.Generic;
    using Galvelin.Submission.Entities;

    public interface IAppSettings {
        bool FlagIsResidentIsMandatory { get; }

        bool IsKsaVersion { get; }

        string LastOpenFolder { get; }

        string LicenseInfo { get; }

        string Proxy { get; }

        bool UpdatePersonRegisterDetails { get; }

        List<DefaultPostOfficeLogin> DefaultPostOfficeLogins { get; set; }

        void Save();
    }
}
