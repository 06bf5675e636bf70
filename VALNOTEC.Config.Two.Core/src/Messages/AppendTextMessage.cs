/*
 * Messenger payload for appending a single colored text item, with a flag telling receivers
 * whether the view should auto-scroll afterwards.
 */
using MvvmCross.Plugin.Messenger;
using Application.Core.Models;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class AppendTextMessage : MvxMessage
    {
        public ColoredText ColoredText { get; }
        public bool IsAutoScrolling { get; }
        public AppendTextMessage(object sender, ColoredText coloredText, bool isAutoScrolling) : base(sender)
        {
            ColoredText = coloredText;
            IsAutoScrolling = isAutoScrolling;
        }
    }
}
