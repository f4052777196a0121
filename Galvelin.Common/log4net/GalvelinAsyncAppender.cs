/*
 * A log4net buffering appender that hands each flushed event to a bounded TPL Dataflow block. The
 * block's handler inserts one row per event into a database table through a formatted SQL
 * statement. The block and database access are built lazily on the first append, from the
 * configured database type and connection string name. When an insert fails, database writes stop
 * for 60 seconds and events go to Trace instead, which reaches the Windows event log if the
 * listener could be registered. Closing waits until the block has handled every queued event.
 */
using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;

using Galvelin.Common.Entities;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Templates;

namespace Galvelin.Common.log4net
{
    public class GalvelinAsyncAppender : global::log4net.Appender.BufferingAppenderSkeleton
    {
        public const string APPENDER_NAME = "GalvelinAsyncAppender";
        public string TableName { get; set; }
        public string ConnectionStringName { get; set; }
        public string DbType { get; set; }
        /// <summary>
        /// When this many events are queued, further SendAsync calls stay pending until room frees
        /// up. SendBuffer does not wait for them.
        /// </summary>
        public int BoundedCapacity { get; set; }
        public int MaxDegreeOfParallelism { get; set; }

        private readonly CancellationTokenSource _cancelTokenSource;
        private ActionBlock<global::log4net.Core.LoggingEvent> _logConsumer;
        private readonly object _syncContext = new object();
        private IDbInfrastructure _dbInfrastructure;
        /// <summary>
        /// Shared by all handler threads. It is cleared on an insert failure and set again by a
        /// delayed action 60 seconds later.
        /// </summary>
        private bool _isDatabaseAccesable = true;

        public GalvelinAsyncAppender() {
            _cancelTokenSource = new CancellationTokenSource();
            try {
                if (!EventLog.SourceExists(APPENDER_NAME)) {
                    EventLog.CreateEventSource(APPENDER_NAME, "Application");
                }
                // Trace.Listeners is process-wide, so each appender instance adds another event
                // log listener.
                Trace.Listeners.Add(new EventLogTraceListener(APPENDER_NAME));
            }
            catch { } //no sufficient rights for event log registration

            // These are defaults only. Configured values set later still apply, because Initialize
            // reads them on the first append.
            TableName = "Logs";
            BoundedCapacity = 1000;
            MaxDegreeOfParallelism = 3;
            DbType = Repositories.Db.DatabaseType.SqlServer.ToString();
        }

        private void OnMessageAppearHandler(global::log4net.Core.LoggingEvent loggingEvent) {
            try {
                if (_isDatabaseAccesable) {
                    // The insert runs on its own task, so the block finishes the item at once. The
                    // inserts are therefore not limited by MaxDegreeOfParallelism.
                    Task.Factory.StartNew(() => WriteEventLogsToDb(loggingEvent));
                }
                else {
                    // A null message object makes ToString throw, which is caught below and
                    // traced.
                    var message = loggingEvent.MessageObject as LoggingMessage;
                    if (message == null) {
                        message = new LoggingMessage {
                            LogDescription = loggingEvent.MessageObject.ToString()
                        };
                    }

                    WriteMessageToEventLog(message.LogDescription);
                }
            }
            catch (Exception ex) {
                WriteExceptionToEventLog(ex);
            }
        }

        protected override bool PreAppendCheck() {
            try {
                // Building on demand lets configuration finish first. An exception returns false,
                // so log4net drops the event.
                if (_logConsumer == null) {
                    Initialize();
                }
                return base.PreAppendCheck();
            }
            catch (Exception ex) {
                WriteExceptionToEventLog(ex);
                return false;
            }
        }

        protected override void SendBuffer(global::log4net.Core.LoggingEvent[] events) {
            foreach (var loggingEvent in events) {
                // The returned tasks are not awaited. After the block completes or is cancelled,
                // events are declined.
                _logConsumer.SendAsync(loggingEvent);
            }
        }

        protected override void OnClose() {
            try {
                // The base close flushes the remaining buffered events into the block before it is
                // completed. Cancelling only after Completion finishes keeps queued events from
                // being discarded.
                base.OnClose();
                if (_logConsumer != null) {
                    _logConsumer.Complete();
                    _logConsumer.Completion.Wait();
                }
                _cancelTokenSource.Cancel();
            }
            catch (Exception ex) {
                WriteExceptionToEventLog(ex);
            }
        }

        private void Initialize() {
            lock (_syncContext) {
                // Re-checked inside the lock so that concurrent first appends build only one
                // block.
                if (_logConsumer != null) {
                    return;
                }
                var executionDataflowBlockOptions = new ExecutionDataflowBlockOptions
                {
                    BoundedCapacity = BoundedCapacity,
                    SingleProducerConstrained = false,
                    MaxDegreeOfParallelism = MaxDegreeOfParallelism,
                    CancellationToken = _cancelTokenSource.Token
                };

                var logConsumer = new ActionBlock<global::log4net.Core.LoggingEvent>(OnMessageAppearHandler, executionDataflowBlockOptions);

                DatabaseType databaseType;
                // DbType must name a DatabaseType member and is matched case-sensitively.
                if (!Enum.TryParse(DbType, out databaseType)) {
                    throw new ArgumentException(string.Format(ErrorMessages.DatabaseTypeCantBeParsed, DbType));
                }

                var connectionStringSettings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
                if (connectionStringSettings == null) {
                    throw new ArgumentException(string.Format(ErrorMessages.ConnectionStringNotFound, ConnectionStringName));
                }
                _dbInfrastructure = DbInfrastructureFactory.Create(databaseType);
                _dbInfrastructure.Initialize(connectionStringSettings.ConnectionString, 120);
                // Assigned last, so if parsing, the lookup or initialization throws, _logConsumer
                // stays null and the next append retries.
                _logConsumer = logConsumer;
            }
        }

        private void WriteEventLogsToDb(global::log4net.Core.LoggingEvent loggingEvent) {
            var message = loggingEvent.MessageObject as LoggingMessage;
            if (message == null) {
                message = new LoggingMessage {
                    LogDescription = loggingEvent.MessageObject.ToString()
                };
            }

            try {
                // The arguments fill SqlQueries.InsertIntoLog by position, {0} through {11}, with
                // the table name last. A missing IssueId gets a fresh Guid.
                var sql = string.Format(SqlQueries.InsertIntoLog,
                    message.IssueId ?? Guid.NewGuid(),
                    (loggingEvent.TimeStamp.ToISO8601Format()),
                    loggingEvent.Domain,
                    loggingEvent.ThreadName.ToDbSaveString(),
                    message.LogDescription.ToDbSaveString(),
                    loggingEvent.Level.DisplayName.ToDbSaveString(),
                    loggingEvent.LocationInformation.ClassName.ToDbSaveString(),
                    loggingEvent.LocationInformation.FileName.ToDbSaveString(),
                    loggingEvent.LocationInformation.LineNumber,
                    loggingEvent.LocationInformation.MethodName.ToDbSaveString(),
                    Environment.MachineName,
                    TableName
                );

                _dbInfrastructure.CudOperation(sql);
            }
            catch (Exception ex) {
                lock (_syncContext) {
                    // Only the switch from accessible to inaccessible schedules the 60000 ms
                    // reset, so concurrent failures add no extra timers.
                    if (_isDatabaseAccesable) {
                        TplExtensions.RunDelayed(60000, () => _isDatabaseAccesable = true);
                    }
                    _isDatabaseAccesable = false;
                }

                WriteMessageToEventLog(ex.ToString());
                WriteMessageToEventLog(message.LogDescription);
            }
        }

        private void WriteExceptionToEventLog(Exception exception) {
            Trace.TraceError(exception.ToString());
        }

        private void WriteMessageToEventLog(string message) {
            Trace.WriteLine(message);
        }
    }
}
