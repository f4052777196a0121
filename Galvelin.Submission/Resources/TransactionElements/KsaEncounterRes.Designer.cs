namespace Galvelin.Submission.Resources.TransactionElements {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class KsaEncounterRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal KsaEncounterRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galvelin.Submission.Resources.TransactionElements.KsaEncounterRes", typeof(KsaEncounterRes).Assembly);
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
        ///   Looks up a localized string similar to Admission Specialty.
        /// </summary>
        internal static string AdmissionSpecialty {
            get {
                return ResourceManager.GetString("AdmissionSpecialty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Admission Type.
        /// </summary>
        internal static string AdmissionType {
            get {
                return ResourceManager.GetString("AdmissionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Admission Weight.
        /// </summary>
        internal static string AdmissionWeight {
            get {
                return ResourceManager.GetString("AdmissionWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Birth Country.
        /// </summary>
        internal static string BirthCountry {
            get {
                return ResourceManager.GetString("BirthCountry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Birth Date.
        /// </summary>
        internal static string BirthDate {
            get {
                return ResourceManager.GetString("BirthDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Care Type.
        /// </summary>
        internal static string CareType {
            get {
                return ResourceManager.GetString("CareType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Code Set Edition.
        /// </summary>
        internal static string CodeSetEdition {
            get {
                return ResourceManager.GetString("CodeSetEdition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discharge Mode.
        /// </summary>
        internal static string DischargeMode {
            get {
                return ResourceManager.GetString("DischargeMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discharge Specialty.
        /// </summary>
        internal static string DischargeSpecialty {
            get {
                return ResourceManager.GetString("DischargeSpecialty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emergency Arrival Code.
        /// </summary>
        internal static string EmergencyArrivalCode {
            get {
                return ResourceManager.GetString("EmergencyArrivalCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emergency Disposition Code.
        /// </summary>
        internal static string EmergencyDispositionCode {
            get {
                return ResourceManager.GetString("EmergencyDispositionCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emergency Major Diagnostic Block.
        /// </summary>
        internal static string EmergencyMajorDiagnosticBlock {
            get {
                return ResourceManager.GetString("EmergencyMajorDiagnosticBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emergency Service Start.
        /// </summary>
        internal static string EmergencyServiceStart {
            get {
                return ResourceManager.GetString("EmergencyServiceStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emergency Waiting Time.
        /// </summary>
        internal static string EmergencyWaitingTime {
            get {
                return ResourceManager.GetString("EmergencyWaitingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encounter ID.
        /// </summary>
        internal static string EncounterId {
            get {
                return ResourceManager.GetString("EncounterId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encounter End.
        /// </summary>
        internal static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gender.
        /// </summary>
        internal static string Gender {
            get {
                return ResourceManager.GetString("Gender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Intended LOS.
        /// </summary>
        internal static string IntendedLos {
            get {
                return ResourceManager.GetString("IntendedLos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leave Duration.
        /// </summary>
        internal static string LeaveDuration {
            get {
                return ResourceManager.GetString("LeaveDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Marital Status.
        /// </summary>
        internal static string MaritalStatus {
            get {
                return ResourceManager.GetString("MaritalStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MDC.
        /// </summary>
        internal static string Mdc {
            get {
                return ResourceManager.GetString("Mdc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mobile Number.
        /// </summary>
        internal static string MobileNumber {
            get {
                return ResourceManager.GetString("MobileNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to National ID.
        /// </summary>
        internal static string NationalId {
            get {
                return ResourceManager.GetString("NationalId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nationality.
        /// </summary>
        internal static string Nationality {
            get {
                return ResourceManager.GetString("Nationality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occupation.
        /// </summary>
        internal static string Occupation {
            get {
                return ResourceManager.GetString("Occupation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient ID.
        /// </summary>
        internal static string PatientId {
            get {
                return ResourceManager.GetString("PatientId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Primary Eligibility.
        /// </summary>
        internal static string PatientPrimaryEligibility {
            get {
                return ResourceManager.GetString("PatientPrimaryEligibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PCCL.
        /// </summary>
        internal static string Pccl {
            get {
                return ResourceManager.GetString("Pccl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pilgrim Type.
        /// </summary>
        internal static string PilgrimType {
            get {
                return ResourceManager.GetString("PilgrimType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provider Code.
        /// </summary>
        internal static string ProviderCode {
            get {
                return ResourceManager.GetString("ProviderCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provider Type.
        /// </summary>
        internal static string ProviderType {
            get {
                return ResourceManager.GetString("ProviderType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Religion.
        /// </summary>
        internal static string Religion {
            get {
                return ResourceManager.GetString("Religion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Residence City.
        /// </summary>
        internal static string ResidenceCity {
            get {
                return ResourceManager.GetString("ResidenceCity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Residence Country.
        /// </summary>
        internal static string ResidenceCountry {
            get {
                return ResourceManager.GetString("ResidenceCountry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service Event Type.
        /// </summary>
        internal static string ServiceEventType {
            get {
                return ResourceManager.GetString("ServiceEventType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encounter Start.
        /// </summary>
        internal static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Triage Category.
        /// </summary>
        internal static string TriageCategory {
            get {
                return ResourceManager.GetString("TriageCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Triage Date.
        /// </summary>
        internal static string TriageDate {
            get {
                return ResourceManager.GetString("TriageDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encounter Type.
        /// </summary>
        internal static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
    }
}
