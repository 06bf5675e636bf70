/*
 * Defines sending one e-mail described by a SendEmailModel.
 */
using Application.Core.Models.InputModels;

namespace Application.Core.Services
{
    public interface IEmailService
    {
        void SendMail(SendEmailModel model);
    }
}
