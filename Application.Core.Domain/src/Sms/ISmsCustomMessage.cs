/*
 * Contract for a single settable SMS message text.
 */
namespace Application.Core.Domain.Sms
{
    public interface ISmsCustomMessage
    {
        string Message { get; set; }
    }
}
