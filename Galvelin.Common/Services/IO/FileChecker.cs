/*
 * Static helpers that probe the file system and shell. One tries to open a file to learn whether
 * another process holds it. The other reads the shell association data for an extension to decide
 * whether a real program is registered for it.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using Galvelin.Common.Extensions;
using Galvelin.Common.Monads;
using Galvelin.Common.Templates;

namespace Galvelin.Common.Services.IO
{
    public static class FileChecker
    {
        #region - Public Methods -

        public static bool IsFileLocked(string filePath)
        {
            try
            {
                using (File.Open(filePath, FileMode.Open)) { }
            }
            catch (IOException ex)
            {
                // The low 16 bits of the HRESULT hold the Win32 error code. 32 and 33 are the
                // sharing and lock violations, so a missing file (code 2) returns false, not true.
                var errorCode = Marshal.GetHRForException(ex) & 65535;
                return errorCode == 32 || errorCode == 33;
            }

            return false;
        }

        public static bool IsThereProgramAssociatedWithFile(string fileExtension)
        {
            if (fileExtension.IsNullOrEmpty())
                return false;
            string ext = new FileExtentionInfoService().GetInfo(fileExtension).With(x => x.DDEApplication);
            // An empty extension returns false early; otherwise it counts as associated unless the
            // DDE application name is "OpenWith" or "shell32".
            return (ext != "OpenWith" && ext != "shell32");
        }
        #endregion //- Public Methods -
    }
}
