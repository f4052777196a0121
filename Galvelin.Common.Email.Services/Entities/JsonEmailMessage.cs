/*
 * Shapes the SendGrid v3 request body and error reply for Newtonsoft.Json. Each property carries,
 * through JsonProperty, the key SendGrid expects, so C# names such as Personalization or
 * UnsubscribeGroupId can differ from the JSON keys. Nested classes mirror the nested JSON objects,
 * and each list becomes a JSON array.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Galvelin.Common.Email.Entities
{
    /// <summary>
    /// The body of a SendGrid v3 mail/send request.
    /// </summary>
    public class JsonEmailMessage
    {
        /// <summary>
        /// Written as the personalizations array; each entry carries its own to and bcc recipients
        /// and subject.
        /// </summary>
        [JsonProperty("personalizations")]
        public IList<Personalization> Personalization { get; set; }

        [JsonProperty("from")]
        public Contact FromEmailAddress { get; set; }

        /// <summary>
        /// Each entry pairs a MIME type with the body text, so a body sent in two formats takes two
        /// entries.
        /// </summary>
        [JsonProperty("content")]
        public IList<Content> Contents { get; set; }

        [JsonProperty("attachments")]
        public IList<Attachment> Attachments { get; set; }

        /// <summary>
        /// The asm object is where the unsubscribe group id travels.
        /// </summary>
        [JsonProperty("asm")]
        public Asm Asm { get; set; }

        [JsonProperty("categories")]
        public IList<string> Categories { get; set; }

        [JsonProperty("tracking_settings")]
        public TrackingSettings TrackingSettings { get; set; }
    }

    public class Personalization
    {
        [JsonProperty("to")]
        public IList<Contact> ToEmailAddresses { get; set; }

        [JsonProperty("bcc")]
        public IList<Contact> BccEmailAddresses { get; set; }

        [JsonProperty("subject")]
        public string Subject { get; set; }
    }

    /// <summary>
    /// One shape serves the from, to and bcc addresses alike; name is the display title shown with
    /// the address.
    /// </summary>
    public class Contact
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Type holds a MIME type such as text/html, and Value holds the body itself.
    /// </summary>
    public class Content
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }

    public class Attachment
    {
        /// <summary>
        /// Base64 of the file's bytes.
        /// </summary>
        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("filename")]
        public string Filename { get; set; }
    }

    public class Asm
    {
        /// <summary>
        /// A plain int, so whenever an Asm object is present its group_id is written, as 0 if never
        /// set.
        /// </summary>
        [JsonProperty("group_id")]
        public int UnsubscribeGroupId { get; set; }
    }

    public class TrackingSettings
    {
        /// <summary>
        /// Click and open tracking are switched separately, each through its own enable flag.
        /// </summary>
        [JsonProperty("click_tracking")]
        public ClickTracking ClickTracking { get; set; }

        [JsonProperty("open_tracking")]
        public OpenTracking OpenTracking { get; set; }
    }

    public class ClickTracking
    {
        [JsonProperty("enable")]
        public bool Enable { get; set; }
    }

    public class OpenTracking
    {
        [JsonProperty("enable")]
        public bool Enable { get; set; }
    }

    /// <summary>
    /// The body of a SendGrid error reply.
    /// </summary>
    public class ApiErrorMessagesJson
    {
        /// <summary>
        /// Each entry of the errors array gives one problem's message and the field it concerns.
        /// </summary>
        [JsonProperty("errors")]
        public IList<ApiErrorMessage> Errors { get; set; }
    }

    public class ApiErrorMessage
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("field")]
        public string Field { get; set; }
    }
}
