/*
 * Messenger message that names a device and the channel types to clear for it. Both values are set
 * in the constructor but can still be reassigned afterwards.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitoring;
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;

namespace VALNOTEC.Config.Two.Core.Messages.ConfigurationMessages
{
    public class ClearChannelFromMapMessage : MvxMessage
    {
        public IDevice Device { get; set; }

        /// <summary>
        /// The sequence is held as given, so a lazy query passed in runs again each time a
        /// subscriber enumerates it.
        /// </summary>
        public IEnumerable<ChannelType> ChannelsToClear { get; set; }

        public ClearChannelFromMapMessage(object sender, IDevice device, IEnumerable<ChannelType> channelsToClear) : base(sender)
        {
            Device = device;
            ChannelsToClear = channelsToClear;
        }
    }
}
