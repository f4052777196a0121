/*
 * Two ways of sending: notifications go asynchronously to a list of addresses with HTML and plain
 * bodies and an optional unsubscribe group, while watchdog messages are sent synchronously with a
 * single body.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Falcon.Services.Contracts
{
    /// <summary>
    /// Sends subscriber notifications and watchdog alerts.
    /// </summary>
    internal interface IEmailService
    {
        Task<bool> SendNotificationsAsync(IList<string> emails, string messageHtml, string messagePlain,
            string subject, int? unsubscribeGroup = null, IDictionary<string, MemoryStream> streamedAttachments = null);

        bool SendWatchdogMessage(string subject, string messageBody, IDictionary<string, MemoryStream> streamedAttachments = null);
    }
}
