/*
 * Optional capability exposing a device's basic state as a settable integer.
 */
namespace Application.Core.Domain.SmartDevices
{
    public interface ISmartDeviceBasic
    {
        int BasicState { get; set; }
    }
}
