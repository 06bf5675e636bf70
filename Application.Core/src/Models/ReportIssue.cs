/*
 * An issue report: sender, message text and file attachments.
 */
using System.Collections.Generic;

namespace Application.Core.Models
{
    public class ReportIssue
    {
        public string Sender { get; set; }
        public string Message { get; set; }
        public ICollection<Attachment> Attachments { get; set; }
    }
}
