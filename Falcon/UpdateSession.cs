/*
 * Tracks one update session: its start and end times and, separately for default and premium
 * notifications, a sent flag and an optional sent time. CodingFileUpdateHistory points to a
 * session through UpdateSessionId.
 */
using System;

namespace Falcon
{
    internal class UpdateSession
    {
        public long Id { get; set; }

        public DateTime UpdateStart { get; set; }

        public DateTime UpdateEnd { get; set; }

        public bool DefaultNotificationsSent { get; set; }

        public DateTime? DefaultNotificationsSentDate { get; set; }

        public bool PremiumNotificationsSent { get; set; }

        public DateTime? PremiumNotificationsSentDate { get; set; }
    }
}
