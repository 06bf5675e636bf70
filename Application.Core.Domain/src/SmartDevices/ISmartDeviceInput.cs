/*
 * Optional capability exposing a device's input line as a settable integer.
 */
namespace Application.Core.Domain.SmartDevices
{
    public interface ISmartDeviceInput
    {
        int LineIn { get; set; }
    }
}
