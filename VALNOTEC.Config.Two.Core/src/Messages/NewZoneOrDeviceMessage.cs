/*
 * Messenger message that hands one NewZoneOrDevice object from the sender to subscribers, set
 * through the constructor.
 */
using Application.Core.Models.NewZoneOrDevice;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class NewZoneOrDeviceMessage : MvxMessage
    {
        public NewZoneOrDevice NewZoneOrDevice { get; set; }

        public NewZoneOrDeviceMessage(object sender, NewZoneOrDevice newZoneOrDevice)
            : base(sender)
        {
            NewZoneOrDevice = newZoneOrDevice;
        }
    }
}
