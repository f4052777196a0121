namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard
{
    /// <summary>
    /// Strongly-typed access to ConnectionStringWizardResources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ConnectionStringWizardResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ConnectionStringWizardResources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager(
                        "Galvelin.Common.UI.WinForms.ConnectionStringWizard.ConnectionStringWizardResources",
                        typeof(ConnectionStringWizardResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ConnectionStringEditor => ResourceManager.GetString("ConnectionStringEditor", resourceCulture);

        internal static string StatusOk => ResourceManager.GetString("StatusOk", resourceCulture);
    }
}
