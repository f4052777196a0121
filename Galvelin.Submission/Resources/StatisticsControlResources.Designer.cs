namespace Galvelin.Submission.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StatisticsControlResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StatisticsControlResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galvelin.Submission.Resources.StatisticsControlResources", typeof(StatisticsControlResources).Assembly);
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
        ///   Looks up a localized string similar to TKBK-001.
        /// </summary>
        internal static string DenialCodeTkbk001 {
            get {
                return ResourceManager.GetString("DenialCodeTkbk001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TKBK-002.
        /// </summary>
        internal static string DenialCodeTkbk002 {
            get {
                return ResourceManager.GetString("DenialCodeTkbk002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Claims Summary.
        /// </summary>
        internal static string TabHeaderClaimsSummary {
            get {
                return ResourceManager.GetString("TabHeaderClaimsSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encounters Summary.
        /// </summary>
        internal static string TabHeaderEncountersSummary {
            get {
                return ResourceManager.GetString("TabHeaderEncountersSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Persons Summary.
        /// </summary>
        internal static string TabHeaderPersonsSummary {
            get {
                return ResourceManager.GetString("TabHeaderPersonsSummary", resourceCulture);
            }
        }
    }
}
