/*
 * Extends the generic settings view over logins settings with events for editing a login, carrying
 * old and new values, and for deleting one.
 */
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Common.Entities;
using System;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Views
{
    public interface ILoginsSettingsView : ISettingsView<IPostOfficeLoginsSettings>
    {
        #region Settings events

        event Action<PostOfficeLogin, PostOfficeLogin> OnEditLogin;
        event Action<PostOfficeLogin> OnDeleteLogin;
        
        #endregion
    }
}
