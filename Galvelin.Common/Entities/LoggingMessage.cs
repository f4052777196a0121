using System;

namespace Galvelin.Common.Entities
{
    public class LoggingMessage
    {
        public Guid? IssueId { get; set; }
        public string LogDescription { get; set; }

        /// <summary>
        /// Appenders that only print the message object show the description.
        /// </summary>
        public override string ToString()
        {
            return LogDescription;
        }
    }
}
