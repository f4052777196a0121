/*
 * Lists three logging appender kinds: file, async and MassTransit async.
 */
namespace Galvelin.Common.Entities
{
    public enum LoggingAppenderType
    {
        FileAppender,
        AsyncAppender,
        MassTransitAsyncAppender
    }
}
