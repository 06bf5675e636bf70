/*
 * Messenger message that reports an access code length change as an old and a new length, both set
 * after construction.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class AccessCodeLengthChangedMessage : MvxMessage
    {
        public int OldLength { get; set; }

        public int NewLength { get; set; }

        public AccessCodeLengthChangedMessage(object sender)
            : base(sender)
        {
        }
    }
}
