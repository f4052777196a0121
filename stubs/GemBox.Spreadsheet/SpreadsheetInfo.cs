// Stand-in for GemBox.Spreadsheet (not served): licence entry point and the library's exception type.
// SetLicense accepts any key and ignores it; this replacement has no licence of its own.
using System;

namespace GemBox.Spreadsheet
{
    public static class SpreadsheetInfo
    {
        public static void SetLicense(string licenseKey)
        {
        }
    }

    public class SpreadsheetException : Exception
    {
        public SpreadsheetException(string message) : base(message)
        {
        }
    }
}
