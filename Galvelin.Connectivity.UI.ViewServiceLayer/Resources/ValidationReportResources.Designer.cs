namespace Galvelin.Connectivity.UI.ViewServiceLayer.Resources
{
    /// <summary>
    /// Strongly-typed access to ValidationReportResources.resx (public: the Galvelin.Connectivity.UI.Forms views read it).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ValidationReportResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ValidationReportResources()
        {
        }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager(
                        "Galvelin.Connectivity.UI.ViewServiceLayer.Resources.ValidationReportResources",
                        typeof(ValidationReportResources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string AllFiles => ResourceManager.GetString("AllFiles", resourceCulture);

        public static string AllFilesSavedSuccessfully => ResourceManager.GetString("AllFilesSavedSuccessfully", resourceCulture);

        public static string DhpoFieldName => ResourceManager.GetString("DhpoFieldName", resourceCulture);

        public static string Error => ResourceManager.GetString("Error", resourceCulture);

        public static string ExceptionMessage => ResourceManager.GetString("ExceptionMessage", resourceCulture);

        public static string Info => ResourceManager.GetString("Info", resourceCulture);

        public static string OpenReport => ResourceManager.GetString("OpenReport", resourceCulture);

        public static string OpenReportsFolder => ResourceManager.GetString("OpenReportsFolder", resourceCulture);

        public static string PathNotFound => ResourceManager.GetString("PathNotFound", resourceCulture);

        public static string ReportFileName => ResourceManager.GetString("ReportFileName", resourceCulture);

        public static string SaveReport => ResourceManager.GetString("SaveReport", resourceCulture);

        public static string SaveReports => ResourceManager.GetString("SaveReports", resourceCulture);

        public static string SelectDirectoryTitle => ResourceManager.GetString("SelectDirectoryTitle", resourceCulture);

        public static string SelectFolderDescription => ResourceManager.GetString("SelectFolderDescription", resourceCulture);

        public static string SelectedFileSavedSuccessfully => ResourceManager.GetString("SelectedFileSavedSuccessfully", resourceCulture);
    }
}
