using System.Threading.Tasks;
using Galvelin.Common.Email.Entities;

namespace Galvelin.Common.Email.Services
{
    /// <summary>
    /// Sends one e-mail described by its settings; true when it was accepted for delivery.
    /// </summary>
    public interface IEmailSender
    {
        bool SendEmail(EmailSettings settings);

        Task<bool> SendEmailAsync(EmailSettings settings);
    }
}
