/*
 * Reads the registered shell association strings for a file extension through the native
 * AssocQueryString function and gathers them into one FileExtentionInfo. GetInfo queries ten
 * string kinds one after another. Each query uses the Win32 two-call pattern: it first asks only
 * for the needed buffer length, then fills a buffer of that size.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Galvelin.Common.Entities;

namespace Galvelin.Common.Services.IO
{
    public class FileExtentionInfoService
    {
        #region - Native Methods -

        /// <summary>
        /// CharSet.Auto binds to the Unicode entry point on NT-based Windows, which matches the
        /// UTF-16 StringBuilder buffer.
        /// </summary>
        [DllImport(@"Shlwapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern UInt32 AssocQueryString(AssocF flags, AssocStr str, string pszAssoc, string pszExtra, [Out] System.Text.StringBuilder pszOut, [In, Out] ref UInt32 pcchOut);

        #endregion //- Native Methods -

        #region - Private Methods -

        private string FileExtentionInfo(AssocStr assocStr, string doctype)
        {
            uint pcchOut = 0;
            // With a null output buffer, the call only writes the required length in characters,
            // terminating null included, into pcchOut.
            AssocQueryString(AssocF.Verify, assocStr, doctype, null, null, ref pcchOut);

            // The capacity comes from the first call, so the second call has room for the whole
            // value; ToString stops at the terminating null.
            System.Text.StringBuilder pszOut = new System.Text.StringBuilder((int)pcchOut);
            AssocQueryString(AssocF.Verify, assocStr, doctype, null, pszOut, ref pcchOut);

            return pszOut.ToString();
        }

        #endregion

        #region - Private Enum -

        /// <summary>
        /// The values mirror the native ASSOCF bits; Init_ByExeName and Open_ByExeName share 0x2,
        /// and only Verify is passed by this class.
        /// </summary>
        [Flags]
        private enum AssocF
        {
            Init_NoRemapCLSID = 0x1,
            Init_ByExeName = 0x2,
            Open_ByExeName = 0x2,
            Init_DefaultToStar = 0x4,
            Init_DefaultToFolder = 0x8,
            NoUserSettings = 0x10,
            NoTruncate = 0x20,
            Verify = 0x40,
            RemapRunDll = 0x80,
            NoFixUps = 0x100,
            IgnoreBaseClass = 0x200
        }

        /// <summary>
        /// The numbering starts at 1 and counts up, so DDEApplication is 9. The values go straight
        /// to the native call, so the order must match the native ASSOCSTR list.
        /// </summary>
        private enum AssocStr
        {
            Command = 1,
            Executable,
            FriendlyDocName,
            FriendlyAppName,
            NoOpen,
            ShellNewValue,
            DDECommand,
            DDEIfExec,
            DDEApplication,
            DDETopic
        }

        #endregion

        #region - Public Methods -

        /// <summary>
        /// Each property costs two native calls, so one GetInfo makes twenty calls for the same
        /// extension.
        /// </summary>
        public FileExtentionInfo GetInfo(string fileExtension)
        {
            return new FileExtentionInfo
            {
                Command = FileExtentionInfo(AssocStr.Command, fileExtension),
                DDEApplication = FileExtentionInfo(AssocStr.DDEApplication, fileExtension),
                DDEIfExec = FileExtentionInfo(AssocStr.DDEIfExec, fileExtension),
                DDETopic = FileExtentionInfo(AssocStr.DDETopic, fileExtension),
                Executable = FileExtentionInfo(AssocStr.Executable, fileExtension),
                FriendlyAppName = FileExtentionInfo(AssocStr.FriendlyAppName, fileExtension),
                FriendlyDocName = FileExtentionInfo(AssocStr.FriendlyDocName, fileExtension),
                NoOpen = FileExtentionInfo(AssocStr.NoOpen, fileExtension),
                ShellNewValue = FileExtentionInfo(AssocStr.ShellNewValue, fileExtension),
                DDECommand = FileExtentionInfo(AssocStr.DDECommand, fileExtension)
            };
        }

        #endregion //- Public Methods -
    }
}
