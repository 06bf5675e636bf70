/*
 * Messenger message with four flags that choose which parts of a summary to refresh. The
 * one-argument constructor turns all four on.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class RefreshSummaryMessage : MvxMessage
    {
        public bool RefreshMain { get; set; }

        public bool RefreshDevices { get; set; }

        public bool RefreshChannels { get; set; }

        public bool RefreshUsers { get; set; }

        public RefreshSummaryMessage(object sender)
            : this(sender, true)
        {
        }

        public RefreshSummaryMessage(object sender, bool refreshAll)
            : base(sender)
        {
            // The chained assignment gives all four flags one value. For example, passing false
            // clears them all, and the sender can then set only RefreshUsers to true.
            RefreshMain = RefreshDevices = RefreshChannels = RefreshUsers = refreshAll;
        }
    }
}
