using System.Collections.Generic;
using System.IO;

namespace Galvelin.Common.Email.Entities
{
    /// <summary>
    /// What an e-mail is made of: its addresses, subject, bodies, attachments and SendGrid options.
    /// </summary>
    public class EmailSettings
    {
        public string ToEmailAddress { get; set; }

        public IList<string> ToEmailAddresses { get; set; }

        public IList<string> BccEmailAddresses { get; set; }

        public string FromEmailAddress { get; set; }

        public string EmailAddressTitle { get; set; }

        public string Subject { get; set; }

        public string MessageText { get; set; }

        public string MessageHtml { get; set; }

        public string ProductName { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// File name and content of each attachment held in memory.
        /// </summary>
        public IDictionary<string, MemoryStream> StreamedAttachments { get; set; }

        public IList<string> AttachmentsPaths { get; set; }

        public int? UnsubscribeGroup { get; set; }

        public bool EnableClickTracking { get; set; }

        public bool EnableOpenTracking { get; set; }
    }
}
