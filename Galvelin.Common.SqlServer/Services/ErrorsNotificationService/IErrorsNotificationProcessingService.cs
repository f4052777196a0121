/*
 * Contract for one pass of reporting pending errors by e-mail, returning success.
 */
using Galvelin.Common.Email.Entities;

namespace Galvelin.Common.SqlServer.Services.ErrorsNotificationService
{
    public interface IErrorsNotificationProcessingService
    {
        bool SendErrorsNotification(EmailSettings emailSettings);
    }
}
