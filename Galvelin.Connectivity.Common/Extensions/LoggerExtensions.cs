/*
 * Debug-gated logging helpers over LoggingService.Log. A process-wide static flag decides whether
 * anything is written; it is off at start and set through EnableDebugMode. While the flag is off,
 * every call returns at once, errors included. ToLogWithSerialization turns its objects into JSON
 * through LogContractResolver and formats them into the message. It then hands the message to
 * ToLog, which picks the log4net method by level name.
 */
using System.Linq;
using Galvelin.Common.Services;
using Galvelin.Connectivity.Common.Converters;
using log4net.Core;
using Newtonsoft.Json;

namespace Galvelin.Connectivity.Common.Extensions
{
    public static class LoggerExtensions
    {
        static LoggerExtensions()
        {
            _isDebug = false;
        }

        private static bool _isDebug;
        public static bool IsDebug => _isDebug;

        /// <summary>
        /// An extension on bool, so it is called as true.EnableDebugMode().
        /// </summary>
        public static void EnableDebugMode(this bool isDebug)
        {
            _isDebug = isDebug;
        }

        internal static string[] GetSerializedObjects(params object[] objs)
        {
            if (objs == null) return null;
            // Reference preservation writes $id and $ref for repeated objects, so cyclic graphs
            // serialize instead of failing.
            return objs.Select(x => JsonConvert.SerializeObject(x, new JsonSerializerSettings
            {
                ContractResolver = new LogContractResolver(),
                PreserveReferencesHandling = PreserveReferencesHandling.Objects
            })).ToArray();

        }

        public static void ToLogWithSerialization(this string value, Level level, params object[] objs)
        {
            if (objs == null || !IsDebug) {return;}
            // The string array binds as the format arguments, so {0} receives the first object's
            // JSON; fewer objects than placeholders throw FormatException.
            string.Format(value, GetSerializedObjects(objs)).ToLog(level);
        }

        public static void ToLogWithSerialization(this string value, params object[] objs)
            => value.ToLogWithSerialization(Level.Debug, objs);

        public static void ToLog(this string value)
            => value.ToLog(Level.Debug);

        public static void ToLog(this string value, Level level)
        {
            if (!_isDebug) {return;}
            // Levels are matched by name, so only Debug, Info, Warn and Error are written. Fatal
            // or a null level logs a complaint at error level instead of the message.
            switch (level?.Name)
            {
                case "DEBUG":
                    LoggingService.Log.Debug(value);
                    break;
                case "INFO":
                    LoggingService.Log.Info(value);
                    break;
                case "WARN":
                    LoggingService.Log.Warn(value);
                    break;
                case "ERROR":
                    LoggingService.Log.Error(value);
                    break;
                default:
                    LoggingService.Log.Error($"Level '{level?.Name}' does not cover by ToLog method.");
                    break;
            }
        }
    }
}
