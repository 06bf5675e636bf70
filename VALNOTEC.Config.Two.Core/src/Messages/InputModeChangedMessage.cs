/*
 * Messenger payload describing a WiredInputViewModel moving from FromMode to ToMode. The
 * constructor takes only the sender, so publishers fill the settable properties afterwards; Name
 * starts empty.
 */
using Application.Core.Domain.Inputs;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class InputModeChangedMessage : MvxMessage
    {
        public InputModeChangedMessage(object sender)
            : base(sender)
        {
        }

        public string Name { get; set; } = string.Empty;

        public WiredInputViewModel InputElement { get; set; }

        public InputMode FromMode { get; set; }

        public InputMode ToMode { get; set; }
    }
}
