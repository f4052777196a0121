/*
 * Carries one log event as settable properties: issue id, timestamp, domain, thread, description,
 * level name, and source class, file, line, method and machine. LineNumber is held as text, not as
 * a number.
 */
using System;

namespace Galvelin.Common.Entities
{
    /// <summary>
    /// A log event as published on the message bus.
    /// </summary>
    public class LoggingMessageDto
    {
        public Guid IssueId { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Domain { get; set; }
        public string ThreadName { get; set; }
        public string LogDescription { get; set; }
        public string LevelDisplayName { get; set; }
        public string ClassName { get; set; }
        public string FileName { get; set; }
        public string LineNumber { get; set; }
        public string MethodName { get; set; }
        public string MachineName { get; set; }
    }
}
