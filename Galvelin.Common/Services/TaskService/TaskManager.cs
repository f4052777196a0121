/*
 * Creates and deletes Windows scheduled tasks by starting Schtasks.exe with built command lines.
 * StartTask registers a daily task that runs an executable at a given time under given
 * credentials, and StopTask force-deletes a task by name. Both start Schtasks without waiting for
 * it or reading its exit code, so the caller cannot see whether the task command succeeded. The
 * task name, user name and password go through QuoteArgument.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace Galvelin.Common.Services.TaskService
{
    public class TaskManager: ITaskManager
    {
        #region - Constants -

        private const string SCHTASKS_APPLICATION_PATH = @"C:\Windows\System32\Schtasks.exe";

        #endregion - Constants -

        #region - Public Methods -

        public void StartTask(string startTime, string taskName, string exeFilePath, string userName, string password)
        {
            // Any empty argument makes StartTask return without doing anything; so do an
            // unparsable time and a missing file.
            if (string.IsNullOrEmpty(startTime) ||
                string.IsNullOrEmpty(taskName) ||
                string.IsNullOrEmpty(exeFilePath) ||
                string.IsNullOrEmpty(userName) ||
                string.IsNullOrEmpty(password))
            {
                return;
            }

            DateTime startTimeParsedResult;
            // The time is only checked by DateTime.TryParse, and the raw string, not the parsed
            // value, is passed as /st.
            if (DateTime.TryParse(startTime, out startTimeParsedResult) && File.Exists(exeFilePath))
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo(SCHTASKS_APPLICATION_PATH);

                // A relative exeFilePath is joined to the current directory, the same one File.Exists
                // above checked it against; an absolute path is used as given.
                string applicationPath = Path.Combine(Directory.GetCurrentDirectory(), exeFilePath);

                // The /tr value is written as a backslash and two quotes on each side of the path,
                // as in \""C:\Tools\app.exe\"", and the path itself does not go through
                // QuoteArgument.
                processStartInfo.Arguments = string.Format("/create /tn {0} /tr {1}\"\"{2}{3}\"\" /sc DAILY /st {4} /ru {5} /rp {6}",
                    QuoteArgument(taskName),
                    "\\",
                    applicationPath,
                    "\\",
                    startTime,
                    QuoteArgument(userName),
                    QuoteArgument(password));
                
                // The Process object is disposed at once, and Schtasks is not waited for.
                using (Process.Start(processStartInfo))
                {

                }
            }
        }

        public void StopTask(string taskName)
        {
            if (string.IsNullOrEmpty(taskName))
            {
                return;
            }

            ProcessStartInfo processStartInfo = new ProcessStartInfo(SCHTASKS_APPLICATION_PATH);
            // /F deletes the task without asking for confirmation.
            processStartInfo.Arguments = string.Format("/DELETE /TN {0} /F", QuoteArgument(taskName));

            using (Process.Start(processStartInfo))
            {
                
            }
        }

        #endregion - Public Methods -

        #region - Private Methods -

        /// <summary>
        /// Quotes one argument by the usual Windows command-line rules, so embedded quotes and
        /// trailing backslashes survive parsing.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // The backslashes before a quote are doubled and the quote is escaped, so a"b becomes
            // a\"b.
            var escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so that they do not escape the closing quote:
            // C:\dir\ becomes "C:\dir\\".
            escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }

        #endregion - Private Methods -
    }
}
