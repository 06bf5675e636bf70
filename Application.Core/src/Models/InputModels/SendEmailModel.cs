/*
 * Describes one outgoing email: recipient, subject, body text and any file attachments as
 * Attachment objects.
 */
using System.Collections.Generic;

namespace Application.Core.Models.InputModels
{
    public class SendEmailModel
    {
        public string Recipient { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public ICollection<Attachment> Attachments { get; set; }
    }
}
