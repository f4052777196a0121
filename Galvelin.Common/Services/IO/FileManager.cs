/*
 * Picks a file path that does not exist yet by putting " (n)" before the extension. It starts n at
 * 2 and counts up until File.Exists returns false; the name passed in is returned as is if it is
 * free.
 */
using System;
using System.IO;

namespace Galvelin.Common.Services.IO
{
    public class FileManager
    {
        #region - Public Methods -

        public static string GetUniqueFileName(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                // Whitespace-only names are rejected as well as null and empty ones.
                throw new ArgumentNullException("fileName");
            }

            var uniqueFileName = fileName;
            int autoincrement = 2;

            while (true)
            {
                if (!File.Exists(uniqueFileName))
                {
                    return uniqueFileName;
                }

                // Each candidate is built from the original name, not the last candidate, so
                // "report.txt" becomes "report (2).txt" and then "report (3).txt", never "report
                // (2) (3).txt".
                uniqueFileName = Path.Combine(Path.GetDirectoryName(fileName),
                    $"{Path.GetFileNameWithoutExtension(fileName)} ({autoincrement}){Path.GetExtension(fileName)}");
                autoincrement++;
            }
        }

        #endregion //- Public Methods -
    }
}
