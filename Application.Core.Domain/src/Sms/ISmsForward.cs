/*
 * Settable sender and recipient strings for forwarding an SMS.
 */
namespace Application.Core.Domain.Sms
{
    public interface ISmsForward
    {
        string Sender { get; set; }
        string Recipient { get; set; }
    }
}
