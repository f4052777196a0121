namespace Falcon {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Falcon.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string SenderEmail {
            get {
                return ResourceManager.GetString("SenderEmail", resourceCulture);
            }
        }
        
        internal static string NotificationsSenderTitle {
            get {
                return ResourceManager.GetString("NotificationsSenderTitle", resourceCulture);
            }
        }
        
        internal static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
        
        internal static string ExceptionAlertSubject {
            get {
                return ResourceManager.GetString("ExceptionAlertSubject", resourceCulture);
            }
        }
        
        internal static string ExceptionAlertBody {
            get {
                return ResourceManager.GetString("ExceptionAlertBody", resourceCulture);
            }
        }
        
        internal static string WatchdogSenderTitle {
            get {
                return ResourceManager.GetString("WatchdogSenderTitle", resourceCulture);
            }
        }
        
        internal static string WatchdogProductName {
            get {
                return ResourceManager.GetString("WatchdogProductName", resourceCulture);
            }
        }
    }
}
