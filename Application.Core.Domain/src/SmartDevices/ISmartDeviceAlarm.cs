/*
 * Optional capability exposing a device's alarm state as a settable integer.
 */
namespace Application.Core.Domain.SmartDevices
{
    public interface ISmartDeviceAlarm
    {
        int AlarmState { get; set; }
    }
}
