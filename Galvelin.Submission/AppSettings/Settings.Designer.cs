namespace Galvelin.Submission.AppSettings {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    [global::System.Configuration.SettingsProvider(typeof(Galvelin.Common.Settings.FileStorageSettingsProvider))]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        public const string APPLICATION_SHORT_NAME = "Submission";
        private static bool _applicationNameInitialized;
        
        public override global::System.Configuration.SettingsContext Context {
            get {
                // Mono's base constructor reads Context before defaultInstance is set.
                if (_applicationNameInitialized || defaultInstance == null) {
                    return base.Context;
                }
                lock (Locker) {
                    if (_applicationNameInitialized) {
                        return base.Context;
                    }
                    foreach (global::System.Configuration.SettingsProvider p in defaultInstance.Providers) {
                        p.ApplicationName = APPLICATION_SHORT_NAME;
                    }
                    _applicationNameInitialized = true;
                    return base.Context;
                }
            }
        }

        private static readonly object Locker = new object();
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\")]
        public string LastOpenFolder {
            get {
                return ((string)(this["LastOpenFolder"]));
            }
            set {
                this["LastOpenFolder"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpdatePersonRegisterDetails {
            get {
                return ((bool)(this["UpdatePersonRegisterDetails"]));
            }
            set {
                this["UpdatePersonRegisterDetails"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("{\"UseProxy\":false,\"Address\":\"\",\"Port\":null,\"UserName\":\"\",\"Password\":" +
            "\"\"}")]
        public string Proxy {
            get {
                return ((string)(this["Proxy"]));
            }
            set {
                this["Proxy"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsKsaVersion {
            get {
                return ((bool)(this["IsKsaVersion"]));
            }
            set {
                this["IsKsaVersion"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LicenseInfo {
            get {
                return ((string)(this["LicenseInfo"]));
            }
            set {
                this["LicenseInfo"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FlagIsResidentIsMandatory {
            get {
                return ((bool)(this["FlagIsResidentIsMandatory"]));
            }
            set {
                this["FlagIsResidentIsMandatory"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string VatTrn {
            get {
                return ((string)(this["VatTrn"]));
            }
            set {
                this["VatTrn"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public int MaxTransactionRecordsCount {
            get {
                return ((int)(this["MaxTransactionRecordsCount"]));
            }
            set {
                this["MaxTransactionRecordsCount"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultPostOfficeLogins {
            get {
                return ((string)(this["DefaultPostOfficeLogins"]));
            }
            set {
                this["DefaultPostOfficeLogins"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8090/FalconWebService.asmx")]
        public string FalconWebServiceUrl {
            get {
                return ((string)(this["FalconWebServiceUrl"]));
            }
            set {
                this["FalconWebServiceUrl"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int FalconPageSize {
            get {
                return ((int)(this["FalconPageSize"]));
            }
            set {
                this["FalconPageSize"] = value;
            }
        }
    }
}
