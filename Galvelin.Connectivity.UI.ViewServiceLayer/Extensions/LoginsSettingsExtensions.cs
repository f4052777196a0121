/*
 * Applies an edit to logins settings by adding, replacing or removing one login, and rejects a
 * result that would duplicate a name within a post office type.
 */
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.UI.ViewServiceLayer.Exceptions;
using log4net.Core;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Extensions
{
    public static class LoginsSettingsExtensions
    {
        public static void ReplaceLogin(this IPostOfficeLoginsSettings settings, PostOfficeLogin login, PostOfficeLogin toLogin)
        {
            if (login == null && toLogin == null)
            {
                return;
            }

            // With toLogin null, login is non-null here, so this is a delete.
            if (toLogin == null)
            {
                $"Remove login {login.Name}".ToLog(Level.Debug);
                settings.Remove(login);
                return;
            }

            // Checked only for a new login or a changed name or type, and before anything is
            // removed, so a rejected edit leaves settings untouched.
            if((login == null || login?.Name != toLogin.Name || login.PostOfficeType != toLogin.PostOfficeType) && settings.Find(toLogin.PostOfficeType, toLogin.Name) != null)
            {
                throw new LoginExistsException($"Login {toLogin.Name} already exists for the same Post Office environment. \r\nDuplicated logins are not allowed.");
            }

            if(login != null)
            {
                settings.Remove(login);
            }
            settings.Add(toLogin);
        }
    }
}
