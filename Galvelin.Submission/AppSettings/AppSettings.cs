/*
 * Exposes application settings through IAppSettings by reading each value from
 * Properties.Settings.Default, where Properties is an alias for this namespace. Most members are
 * read-only pass-throughs. DefaultPostOfficeLogins is stored as a JSON string and converted to and
 * from a list on each access, and Save persists whatever has been assigned.
 */
using System.Collections.Generic;
using Galvelin.Common.Templates;
using Galvelin.Submission.Entities;

namespace Galvelin.Submission.AppSettings
{
    using Newtonsoft.Json;
    using Properties = Galvelin.Submission.AppSettings;

    /// <summary>
    /// Wraps the settings generated into the Settings.Default file.
    /// </summary>
    public class AppSettings : IAppSettings
    {
        public string LastOpenFolder
        {
            get
            {
                return Properties.Settings.Default.LastOpenFolder;
            }
        }

        public string Proxy
        {
            get
            {
                return Properties.Settings.Default.Proxy;
            }
        }
        
        public string LicenseInfo
        {
            get
            {
                return Properties.Settings.Default.LicenseInfo;
            }
        }

        public bool FlagIsResidentIsMandatory => Properties.Settings.Default.FlagIsResidentIsMandatory;

        public bool UpdatePersonRegisterDetails => Properties.Settings.Default.UpdatePersonRegisterDetails;

        public bool IsKsaVersion => Properties.Settings.Default.IsKsaVersion;

        public List<DefaultPostOfficeLogin> DefaultPostOfficeLogins
        {
            get
            {
                var defaultPostOfficeLogin = Properties.Settings.Default.DefaultPostOfficeLogins;
                // When IsNullOrEmpty reports the stored string as empty, a new empty list is
                // returned instead of null. Otherwise the list is deserialized afresh on every
                // get, so edits to a returned list are lost unless it is assigned back.
                return defaultPostOfficeLogin.IsNullOrEmpty() ? new List<DefaultPostOfficeLogin>() : 
                    JsonConvert.DeserializeObject<List<DefaultPostOfficeLogin>>(defaultPostOfficeLogin);
            }
            // Replaces the stored JSON in memory only; Save must be called to persist it.
            set { Properties.Settings.Default.DefaultPostOfficeLogins = JsonConvert.SerializeObject(value); }
        }

        public void Save()
        {
            Properties.Settings.Default.Save();
        }
    }
}
