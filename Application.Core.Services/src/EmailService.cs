/*
 * Sends one email over SMTP: SendMail builds a MailMessage from the model's recipient, subject,
 * text and optional attachments, then passes it to a newly configured SmtpClient with a fixed
 * sender.
 */
using System.IO;
using System.Net;
using System.Net.Mail;
using Application.Core.Models;
using Application.Core.Models.InputModels;

namespace Application.Core.Services
{
    public class EmailService: IEmailService
    {
        public void SendMail(SendEmailModel model)
        {
            using (var message = new MailMessage())
            {
                message.From = new MailAddress("config.mailer@mail.example", "VALNOTEC Config 2.0");
                message.To.Add(model.Recipient);
                message.Subject = model.Subject;
                // A null attachment list sends the mail without files; each attachment's bytes go
                // into a memory stream that is disposed along with the message.
                if (model.Attachments != null)
                {
                    foreach (var attachment in model.Attachments)
                    {
                        var stream = new MemoryStream(attachment.Data);
                        var att = new System.Net.Mail.Attachment(stream, attachment.FileName);
                        message.Attachments.Add(att);
                    }
                    
                }
                message.Body = model.Text;
                var smtpClient = GetSmtpClient();
                smtpClient.Send(message);
            }
        }

        private SmtpClient GetSmtpClient()
        {
            // Timeout is in milliseconds, so 20000 is twenty seconds; EnableSsl starts TLS on port
            // 587 before the credentials are sent.
            var smtp = new SmtpClient
            {
                UseDefaultCredentials = false, 
                Host = "smtp.gmail.com", 
                Port = 587, 
                EnableSsl = true,
                DeliveryMethod = SmtpDeliveryMethod.Network,
                Timeout = 20000,
                Credentials = new NetworkCredential("config.mailer@mail.example", "<SMTP_PASSWORD>")
            };
            return smtp;
        }
    }
}
