/*
 * Writes log messages through log4net asynchronously. Each public write method skips empty input
 * and posts a LoggingMessage to one of two dataflow blocks, one for errors and one for info. The
 * handlers of both blocks pass the message to a single shared logger. That logger is created on
 * first use, with a name chosen from the appender type, so Init should run before the first
 * message is handled for both the appender choice and the XML configuration to take effect.
 */
using System;
using Galvelin.Common.Entities;
using Galvelin.Common.Templates;
using log4net;
using log4net.Config;
using System.Threading;
using System.Threading.Tasks.Dataflow;

namespace Galvelin.Common.Services
{
    public static class LoggingService
    {
        private const string FILE_APPENDER_NAME = "FileAppender";
        private static LoggingAppenderType _appenderType = LoggingAppenderType.FileAppender;
        private static string AppenderName
        {
            get
            {
                // Values other than the two named cases, FileAppender included, map to the
                // FileAppender logger name.
                return Switch.On<LoggingAppenderType, string>(_appenderType)
                    .Case(LoggingAppenderType.AsyncAppender, "GalvelinAsyncAppender")
                    .Case(LoggingAppenderType.MassTransitAsyncAppender, "MassTransitAsyncAppender")
                    .Default(FILE_APPENDER_NAME).Result;
            }
        }
        private static readonly object _syncContext = new object();
        private static readonly ActionBlock<LoggingMessage> _errorLogConsumer;
        private static readonly ActionBlock<LoggingMessage> _infoLogConsumer;
        private static readonly CancellationTokenSource _cancelTokenSource = new CancellationTokenSource();

        static LoggingService()
        {
            // Both blocks share these options. Up to 10 messages are handled at once, so entries
            // may reach the log out of posting order. At most 500000 waiting messages are held;
            // beyond that, Post returns false and does not queue the message.
            var options = new ExecutionDataflowBlockOptions { MaxDegreeOfParallelism = 10, CancellationToken = _cancelTokenSource.Token, BoundedCapacity = 500000 };
            _errorLogConsumer = new ActionBlock<LoggingMessage>(OnErorMessageAppearHandler, options);
            _infoLogConsumer = new ActionBlock<LoggingMessage>(OnInfoMessageAppearHandler, options);
        }

        private static ILog _log;
        public static ILog Log
        {
            get
            {
                // Double-checked locking creates the logger only once, so changing the appender
                // type through Init afterwards has no effect on it.
                if (_log == null)
                    lock (_syncContext)
                        if (_log == null)
                            _log = LogManager.GetLogger(AppenderName);

                return _log;
            }
        }

        public static void Init(LoggingAppenderType appenderType)
        {
            // Configure reads the log4net settings from the application configuration file.
            XmlConfigurator.Configure();
            _appenderType = appenderType;
        }

        /// <summary>
        ///     Writes message to predefined log target.
        /// </summary>
        /// <param name="logMessage">Message to be written</param>
        public static void WriteMessageToLog(string logMessage)
        {
            if (string.IsNullOrEmpty(logMessage))
                return;

            _infoLogConsumer.Post(new LoggingMessage{ LogDescription = logMessage });
        }

        public static void WriteMessageToLog(Guid issueId, string logMessage)
        {
            if (string.IsNullOrEmpty(logMessage))
                return;
            _infoLogConsumer.Post(new LoggingMessage{ IssueId = issueId, LogDescription = logMessage });
        }

        public static void WriteMessageToLogError(Guid issueId, string logMessage)
        {
            if (string.IsNullOrEmpty(logMessage))
                return;
            _errorLogConsumer.Post(new LoggingMessage { IssueId = issueId, LogDescription = logMessage });
        }

        public static void WriteMessageToLogError(string logMessage)
        {
            if (string.IsNullOrEmpty(logMessage))
                return;

            _errorLogConsumer.Post(new LoggingMessage {LogDescription = logMessage});
        }

        public static void WriteFullStackTraceExceptionToLogError(Exception exception)
        {
            if (exception == null)
                return;

            // Exception.ToString includes the exception type, message, stack trace and inner
            // exceptions.
            _errorLogConsumer.Post(new LoggingMessage {LogDescription = exception.ToString()});
        }

        private static void OnErorMessageAppearHandler(LoggingMessage loggingMessage)
        {
            // The whole LoggingMessage object is passed, so log4net's rendering of it decides the
            // text that is written.
            Log.Error(loggingMessage);
        }

        private static void OnInfoMessageAppearHandler(LoggingMessage loggingMessage)
        {
            Log.Info(loggingMessage);
        }
    }
}
