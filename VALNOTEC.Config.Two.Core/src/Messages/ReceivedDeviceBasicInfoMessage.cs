/*
 * Messenger payload pairing a device type with a serial number; the type is fixed at construction,
 * while the serial number stays settable.
 */
using Application.Core.Domain.Device;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class ReceivedDeviceBasicInfoMessage : MvxMessage
    {
        public DeviceType Type { get; }
        public string SerialNumber { get; set; }

        public ReceivedDeviceBasicInfoMessage(object sender, DeviceType type, string serialNumber) : base(sender)
        {
            Type = type;
            SerialNumber = serialNumber;
        }
    }
}
