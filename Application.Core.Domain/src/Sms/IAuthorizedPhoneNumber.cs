/*
 * Phone number entry with a settable number and a read-only text form.
 */
namespace Application.Core.Domain.Sms
{
    public interface IAuthorizedPhoneNumber
    {
        string PhoneNumberText { get; }
        string PhoneNumber { get; set; }
    }
}
