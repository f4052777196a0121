namespace Galvelin.Submission.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GlobalResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GlobalResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galvelin.Submission.Resources.GlobalResources", typeof(GlobalResources).Assembly);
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
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon GS {
            get {
                object obj = ResourceManager.GetObject("GS", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .xls.
        /// </summary>
        internal static string ExtensionExcel0 {
            get {
                return ResourceManager.GetString("ExtensionExcel0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .xlsx.
        /// </summary>
        internal static string ExtensionExcel1 {
            get {
                return ResourceManager.GetString("ExtensionExcel1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .xml.
        /// </summary>
        internal static string FileExtensionXml {
            get {
                return ResourceManager.GetString("FileExtensionXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .zip.
        /// </summary>
        internal static string FileExtensionZip {
            get {
                return ResourceManager.GetString("FileExtensionZip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The log folder does not exist yet..
        /// </summary>
        internal static string LogDirectoryDoesNotYetExist {
            get {
                return ResourceManager.GetString("LogDirectoryDoesNotYetExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The output files folder does not exist..
        /// </summary>
        internal static string OutputFilesDirectoryDoesNotExist {
            get {
                return ResourceManager.GetString("OutputFilesDirectoryDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output.
        /// </summary>
        internal static string OutputSubFolder {
            get {
                return ResourceManager.GetString("OutputSubFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please specify the Excel file to generate the transactions from..
        /// </summary>
        internal static string PleaseSpecifyExcelFileToGenerate {
            get {
                return ResourceManager.GetString("PleaseSpecifyExcelFileToGenerate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excel files (*.xls;*.xlsx)|*.xls;*.xlsx.
        /// </summary>
        internal static string SelectFileFilter {
            get {
                return ResourceManager.GetString("SelectFileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        internal static string SpreadsheetLicense {
            get {
                return ResourceManager.GetString("SpreadsheetLicense", resourceCulture);
            }
        }
    }
}
