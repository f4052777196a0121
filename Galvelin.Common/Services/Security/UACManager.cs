/*
 * Checks whether the current Windows identity is in the built-in Administrators role, and starts
 * an executable with the shell "runas" verb, which requests elevation. Both members are stateless,
 * so they can be called in any order.
 */
using System.Diagnostics;
using System.Security.Principal;

namespace Galvelin.Common.Services.Security
{
    public class UACManager: IUACManager
    {
        #region - Public Methods -

        public bool HasAdministrativeRight
        {
            get
            {
                WindowsIdentity id = WindowsIdentity.GetCurrent();
                if (id == null)
                {
                    return false;
                }

                var principal = new WindowsPrincipal(id);
                // Under UAC an administrator's filtered token is not in this role, so this is true
                // only when the process itself runs elevated.
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        public bool TryRunProcessWithAdministrativeRight(string targetExecutedFilePath)
        {
            var currentProcessInfo = new ProcessStartInfo
            {
                Verb = "runas",
                FileName = targetExecutedFilePath
            };

            try
            {
                // The Process object is disposed at once; the started program keeps running and is
                // not waited for.
                using (Process.Start(currentProcessInfo))
                {
                    return true;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // A refused elevation prompt or a failed launch raises Win32Exception, which
                // becomes false; other exception types still propagate.
                return false;
            }
            
        }

        #endregion //- Public Methods -
        
    }
}
