/*
 * A log4net buffering appender that publishes each event as a LoggingMessageDto on a MassTransit
 * bus over MSMQ. ActivateOptions builds the bus with a routing rule that sends these messages to
 * the Logs queue on LogServerName. SendBuffer then converts the buffered events and publishes them
 * one by one.
 */
using System;

using Galvelin.Common.Entities;
using MassTransit;

namespace Galvelin.Common.log4net
{
    public class MassTransitAsyncAppender : global::log4net.Appender.BufferingAppenderSkeleton
    {
        public const string APPENDER_NAME = "MassTransitAsyncAppender";

        /// <summary>
        /// Created in ActivateOptions, which must run before SendBuffer can publish.
        /// </summary>
        private IServiceBus _serviceBus;

        public string LogServerName { get; set; }

        public override void ActivateOptions() {
            // LogServerName is read inside the routing setup, so it must be configured before
            // ActivateOptions runs.
            _serviceBus =
                ServiceBusFactory.New(sbc => {
                    sbc.UseMsmq(x => x.UseMulticastSubscriptionClient());
                    sbc.UseJsonSerializer();
                    sbc.ReceiveFrom("msmq://localhost/PulisherQueue");
                    sbc.ConfigureService<MassTransit.Services.Routing.Configuration.RoutingConfigurator>(BusServiceLayer.Session,
                                                                                             rc => {
                        rc.Route<LoggingMessageDto>().To(string.Format("msmq://{0}/Logs", LogServerName));
                    });
                });
            _serviceBus.Probe();

            base.ActivateOptions();
        }

        protected override void SendBuffer(global::log4net.Core.LoggingEvent[] events) {
            foreach (var loggingEvent in events) {
                LoggingMessage message;
                // A LoggingMessage is sent as it is and a string becomes its description. Any
                // other object, including null, uses log4net's rendered message.
                if (loggingEvent.MessageObject is LoggingMessage) {
                    message = (LoggingMessage) loggingEvent.MessageObject;
                }
                else if (loggingEvent.MessageObject is string) {
                    message = new LoggingMessage {LogDescription = (string) loggingEvent.MessageObject};
                }
                else {
                    message = new LoggingMessage {LogDescription = loggingEvent.RenderedMessage};
                }
                var value = new LoggingMessageDto
                {
                    IssueId = message.IssueId ?? Guid.NewGuid(),
                    TimeStamp = loggingEvent.TimeStamp,
                    Domain = loggingEvent.Domain,
                    ThreadName = loggingEvent.ThreadName,
                    LogDescription = message.LogDescription,
                    LevelDisplayName = loggingEvent.Level.DisplayName,
                    ClassName = loggingEvent.LocationInformation.ClassName,
                    FileName = loggingEvent.LocationInformation.FileName,
                    LineNumber = loggingEvent.LocationInformation.LineNumber,
                    MethodName = loggingEvent.LocationInformation.MethodName,
                    MachineName = Environment.MachineName
                };
                // Publish is called once per event inside the flush, on the thread that flushes
                // the buffer.
                _serviceBus.Publish(value);
            }
        }
    }
}
