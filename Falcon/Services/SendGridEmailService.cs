/*
 * Sends notification and watchdog emails through an injected IEmailSender, attaching the stored
 * login and password to every message. SendNotificationsAsync mails a list of recipients, and when
 * sending throws it logs the exception and reports it through SendWatchdogMessage; the watchdog
 * method only logs its own failures. Both methods turn exceptions into a false result instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Falcon.Services.Contracts;
using Galvelin.Common;
using Galvelin.Common.Email.Entities;
using Galvelin.Common.Email.Services;
using Galvelin.Common.Services;

namespace Falcon.Services
{
    internal class SendGridEmailService : IEmailService
    {
        #region private fields

        private readonly IEmailSender _emailSender;

        private readonly string _login;

        private readonly string _password;

        #endregion

        #region ctor

        public SendGridEmailService(IEmailSender emailSender, string login, string password)
        {
            _login = login;
            _password = password;
            _emailSender = emailSender;
        }

        #endregion

        #region public methods

        public async Task<bool> SendNotificationsAsync(IList<string> emails, string messageHtml, string messagePlain,
            string subject, int? unsubscribeGroup = null, IDictionary<string, MemoryStream> streamedAttachments = null)
        {
            try
            {
                // Recipients go in BCC and the To address is the sender's own, so no recipient
                // sees the other addresses.
                var isEmailSent = await _emailSender.SendEmailAsync(new EmailSettings
                {
                    BccEmailAddresses = emails,
                    ToEmailAddress = Resource.SenderEmail,
                    FromEmailAddress = Resource.SenderEmail,
                    EmailAddressTitle = Resource.NotificationsSenderTitle,
                    Subject = subject,
                    MessageHtml = messageHtml,
                    MessageText = messagePlain,
                    ProductName = Resource.ProductName,
                    StreamedAttachments = streamedAttachments,
                    UserName = _login,
                    Password = _password,
                    UnsubscribeGroup = unsubscribeGroup
                });
                return isEmailSent;
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                // Formatted with the English culture so the month name in the alert doesn't depend
                // on the machine's locale.
                var timeAlert = DateTimeHelper.LocalDateTime.ToString("dd-MMM-yyyy HH:mm:ss", CommonConstants.ENGLISH_CULTURE_INFO);
                // The alert is sent synchronously and its result is ignored; if it fails too,
                // SendWatchdogMessage logs that failure and the caller still gets false.
                SendWatchdogMessage(Resource.ExceptionAlertSubject, string.Format(Resource.ExceptionAlertBody, timeAlert, ex, string.Empty), null);
                return false;
            }
        }

        public bool SendWatchdogMessage(string subject, string messageBody, IDictionary<string, MemoryStream> streamedAttachments = null)
        {
            try
            {
                // Goes only to the sender address, with no BCC list and no unsubscribe group.
                var isEmailSent = _emailSender.SendEmail(new EmailSettings
                {
                    ToEmailAddress = Resource.SenderEmail,
                    FromEmailAddress = Resource.SenderEmail,
                    EmailAddressTitle = Resource.WatchdogSenderTitle,
                    Subject = subject,
                    MessageHtml = messageBody,
                    ProductName = Resource.WatchdogProductName,
                    UserName = _login,
                    Password = _password,
                    StreamedAttachments = streamedAttachments
                });
                return isEmailSent;
            }
            catch (Exception ex)
            {
                // Only logged; no second watchdog message is tried.
                LoggingService.Log.Error(ex.ToString());
                return false;
            }
        }

        #endregion
    }
}
