/*
 * Capability toggling whether a detector signals an alarm with its LED.
 */
namespace Application.Core.Domain.WirelessDevices
{
    public interface IDetectorWithLED
    {
        bool SignalAlarmWithLED { get; set; }
    }
}
