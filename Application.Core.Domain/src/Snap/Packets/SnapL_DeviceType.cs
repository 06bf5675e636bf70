/*
 * Device type codes 0 to 5, with Unknown at 0xFF outside that run.
 */
namespace Application.Core.Domain.Snap.Packets
{
    public enum SnapL_DeviceType
    {
        DEVICE_o = 0,
        DEVICE_U = 1,
        DEVICE_Z = 2,
        DEVICE_R = 3,
        DEVICE_h = 4,
        DEVICE_A = 5,
        Unknown = 0xFF,
    }
}
