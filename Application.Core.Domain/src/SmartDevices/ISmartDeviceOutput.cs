/*
 * Optional capability exposing a device's output line as a settable integer.
 */
namespace Application.Core.Domain.SmartDevices
{
    public interface ISmartDeviceOutput
    {
        int LineOut { get; set; }
    }
}
