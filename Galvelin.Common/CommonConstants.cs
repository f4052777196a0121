/*
 * String constants shared across the library: the Windows task scheduler tool path, logging names,
 * an Oracle RETURNING clause template and its parameter name, and two configuration names.
 */
namespace Galvelin.Common
{
    public class CommonConstants
    {
        public const string SCHEDULE_TASK_SERVICE = @"C:\Windows\System32\Schtasks.exe";
        public const string APPENDER_NAME = "GalvelinAsyncAppender";
        public const string LOGLOGS_FILE_NAME = "Application.log";
        /// <summary>
        /// The {0} placeholder is filled with string.Format, and the bind variable it writes into
        /// must stay equal to ORACLE_PRIM_KEY_PARAMETER below.
        /// </summary>
        public const string ORACLE_RETURN_STATEMENT = " RETURNING {0} INTO :primkey";
        public const string ORACLE_PRIM_KEY_PARAMETER = "primkey";
        public const string POSTOFFICE_ERRORS_LOG_CONNECTION_STRING = "PostOfficeLogsDb";
        public const string POST_OFFICE_NS = "PostOfficeNS";
    }
}
