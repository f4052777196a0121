namespace Galvelin.Submission.Resources.TransactionElements {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PrirotiaResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PrirotiaResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galvelin.Submission.Resources.TransactionElements.PrirotiaResources", typeof(PrirotiaResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activity Code.
        /// </summary>
        internal static string ActivityCode {
            get {
                return ResourceManager.GetString("ActivityCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activity Type.
        /// </summary>
        internal static string ActivityType {
            get {
                return ResourceManager.GetString("ActivityType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emirates ID.
        /// </summary>
        internal static string EmiratesID {
            get {
                return ResourceManager.GetString("EmiratesID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encounter Start Type.
        /// </summary>
        internal static string EncounterStartType {
            get {
                return ResourceManager.GetString("EncounterStartType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encounter Type.
        /// </summary>
        internal static string EncounterType {
            get {
                return ResourceManager.GetString("EncounterType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fill Counter.
        /// </summary>
        internal static string FillCounter {
            get {
                return ResourceManager.GetString("FillCounter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lawson No.
        /// </summary>
        internal static string LawsonNo {
            get {
                return ResourceManager.GetString("LawsonNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient File No.
        /// </summary>
        internal static string PatientFileNo {
            get {
                return ResourceManager.GetString("PatientFileNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prescription No.
        /// </summary>
        internal static string PrescriptionNo {
            get {
                return ResourceManager.GetString("PrescriptionNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Principal Diagnosis Code.
        /// </summary>
        internal static string PrincipalDiagnosisCode {
            get {
                return ResourceManager.GetString("PrincipalDiagnosisCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prior Authorization No.
        /// </summary>
        internal static string PriorAuthorizationNo {
            get {
                return ResourceManager.GetString("PriorAuthorizationNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary Diagnosis Code.
        /// </summary>
        internal static string SecondaryDiagnosisCode {
            get {
                return ResourceManager.GetString("SecondaryDiagnosisCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Date And Time.
        /// </summary>
        internal static string StartDateAndTime {
            get {
                return ResourceManager.GetString("StartDateAndTime", resourceCulture);
            }
        }
    }
}
