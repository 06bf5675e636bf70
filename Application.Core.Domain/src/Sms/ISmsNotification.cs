/*
 * Pairs a phone number with a DeviceEventsSelectionList of selected events.
 */
using Application.Core.Domain.Device.Events;

namespace Application.Core.Domain.Sms
{
    public interface ISmsNotification
    {
        string PhoneNumber { get; set; }
        DeviceEventsSelectionList EventsState { get; set; }
    }
}
