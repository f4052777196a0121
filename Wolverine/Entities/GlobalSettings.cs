using Galvelin.Connect;
using Galvelin.Connect.Services;

namespace Wolverine.Entities
{
    /// <summary>
    /// Class responsible for injection of settings to all rules.
    /// </summary>
    public static class GlobalSettings
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets global validation settings.
        /// </summary>
        public static ValidationSettings Settings
        {
            get { return ValidationSettingsService.Settings; }
            set
            {
                // A null assignment is ignored, so the global settings can never be cleared
                // through here.
                if (value != null)
                {
                    ValidationSettingsService.Settings = value;
                }
            }
        }

        #endregion
    }
}
