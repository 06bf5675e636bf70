/*
 * Capability toggling a detector's very-frequent-alarms setting.
 */
namespace Application.Core.Domain.WirelessDevices
{
    public interface IDetectorWithFrequentAlarms
    {
        bool VeryFrequentAlarms { get; set; }
    }
}
