/*
 * Reads unreported errors through IDbRepository, sends them as one report through IEmailSender,
 * then marks them reported in the store. Any failure is also sent by e-mail using the same
 * settings object. The boolean result tells the caller which of these paths ran.
 */
using System;
using System.Text;
using Galvelin.Common.Email.Entities;
using Galvelin.Common.Email.Services;
using Galvelin.Common.Exceptions;
using Galvelin.Common.Services.ErrorsNotificationService.RequestMakerServices;
using Galvelin.Common.Services;
using Galvelin.Common.SqlServer.Services.ErrorsNotificationService.Repositories;

namespace Galvelin.Common.SqlServer.Services.ErrorsNotificationService
{
    [Obsolete("It will be relocated to Galvelin.Common.Email")]
    public class ErrorsNotificationProcessingService : IErrorsNotificationProcessingService
    {
        private IEmailSender _emailSender;
        private IDbRepository _dbRepository;

        public ErrorsNotificationProcessingService(IEmailSender emailSender, IDbRepository repository)
        {
            _emailSender = emailSender;
            _dbRepository = repository;
        }

        /// <summary>
        /// Returns true when the check runs through, even when nothing was found, and false after a
        /// failure has been sent by e-mail. The caller's emailSettings is changed in place, because
        /// Subject and MessageText are overwritten on every path that sends.
        /// </summary>
        public bool SendErrorsNotification(EmailSettings emailSettings)
        {
            try
            {
                var lastErrors = _dbRepository.GetLastErrors();

                if (lastErrors != null && lastErrors.Count > 0)
                {
                    emailSettings.Subject = "ERROR REPORT";
                    emailSettings.MessageText = CreateMessageBody(lastErrors);

                    // Sending comes before MarkAsReported, so if sending throws, the errors stay
                    // unreported and are picked up by the next call.
                    _emailSender.SendEmail(emailSettings);

                    _dbRepository.MarkAsReported(lastErrors);
                }

                RequestManager.MakeDNSRequest("PostOfficeNS");
                return true;
            }
            catch (CommonException ex)
            {
                // The repository wraps its own failures in CommonException, so their text is sent
                // as it is. An exception thrown by SendEmail here leaves the method.
                emailSettings.MessageText = ex.Message;
                emailSettings.Subject = "ERROR";
                _emailSender.SendEmail(emailSettings);

                return false;
            }
            catch (Exception ex)
            {
                // Other exceptions get a new id that is written to the log and added to the
                // message, so the e-mail can be matched to its log entry.
                var errorId = Guid.NewGuid();

                LoggingService.WriteMessageToLog(errorId, ex.Message);

                emailSettings.MessageText = string.Concat(ex.Message, " ErrorID: ", errorId);
                emailSettings.Subject = "ERROR";
                _emailSender.SendEmail(emailSettings);
                
                return false;
            }
        }

        /// <summary>
        /// Builds one line per entry in the dictionary's key order. For example, key 42 gives
        /// "&lt;BR&gt;ErrorID: 42. LogDate: ...&lt;/BR&gt;".
        /// </summary>
        private string CreateMessageBody(System.Collections.Generic.IDictionary<string, string> errors)
        {
            var builder = new StringBuilder();
            builder.Append("<BR>The following errors have occured:</BR>");
            builder.AppendLine();

            foreach (var error in errors.Keys)
            {
                builder.AppendFormat("<BR>ErrorID: {0}. {1}</BR>", error, errors[error]);
            }

            return builder.ToString();
            
        }
    }
}
