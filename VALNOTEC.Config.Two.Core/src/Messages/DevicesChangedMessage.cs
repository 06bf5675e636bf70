/*
 * Messenger payload carrying the affected IDevice and a Validates flag that defaults to true; both
 * are fixed once constructed because their setters are private.
 */
using Application.Core.Domain.Device;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class DevicesChangedMessage : MvxMessage
    {
        public IDevice Device { get; private set; }
        public bool Validates { get; private set; }

        public DevicesChangedMessage(object sender, IDevice device, bool validates = true)
            : base(sender)
        {
            Device = device;
            Validates = validates;
        }
    }
}
