/*
 * Supplies main-window strings from one of two resource sets: each property reads the IsKsaVersion
 * setting on every access and returns the Ksa text when it is true and the Haad text otherwise.
 */
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Resources;

namespace Galvelin.Submission.Helper
{
    /// <summary>
    /// Application resource strings helper
    /// </summary>
    public class AppResourcesHelper
    {
        public static string AppName
        {
            get
            {
                // The setting is read per call rather than cached, so the three properties always
                // follow its current value.
                if (Settings.Default.IsKsaVersion)
                    return KsaGuiResources.AppName;
                return HaadGuiResources.AppName;
            }
        }
        public static string GroupBoxFileName
        {
            get
            {
                if (Settings.Default.IsKsaVersion)
                    return KsaGuiResources.GroupHeader;
                return HaadGuiResources.GroupHeader;
            }
        }
        public static string LabelTransactionTypeName
        {
            get
            {
                if (Settings.Default.IsKsaVersion)
                    return KsaGuiResources.LabelTransactionTypeName;
                return HaadGuiResources.LabelTransactionTypeName;
            }
        }
    }
}
